/*
 * Defines the empty result table that TableParser fills, with a string MERCHANT column, an Int32
 * CLICK column and a Double COMMISION column. NewtorkDefinitionRow creates a row with this schema
 * but does not add it to the table.
 */
using System.Data;

namespace ZalriRix.BusinessLogic
	{
		public class NewtorkDefinition
		{
            private DataTable NewtorkDefinitionInterface;
            public NewtorkDefinition()
            {
                NewtorkDefinitionInterface = new DataTable();
                NewtorkDefinitionInterface.Columns.Add("MERCHANT",System.Type.GetType("System.String"));
                NewtorkDefinitionInterface.Columns.Add("CLICK",System.Type.GetType("System.Int32"));
                NewtorkDefinitionInterface.Columns.Add("COMMISION",System.Type.GetType("System.Double"));
            }
            public DataTable NewtorkDefinitionTable() { return NewtorkDefinitionInterface; }
            public DataRow NewtorkDefinitionRow() {return NewtorkDefinitionInterface.NewRow(); }			
		}
	}
