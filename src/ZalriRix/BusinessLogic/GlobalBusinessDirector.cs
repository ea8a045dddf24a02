/*
 * Holds the single shared BusinessDirector, created once by the static constructor, so every
 * caller shares one run state and one Ready check.
 */
namespace ZalriRix.BusinessLogic
	{
		public class GlobalBusinessDirector 
        {
            private static BusinessDirector businessDirector;
        
            static GlobalBusinessDirector()
            {
                businessDirector = new BusinessDirector();
            }        
        
            public static BusinessDirector CurrentInstance
            {
                get { return businessDirector; }
            }
        }
	}
