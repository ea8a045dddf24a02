/*
 * Loads images and XML data embedded as manifest resources in the executing assembly. Icons and
 * bitmaps are built fresh from a new resource stream on every property access, so each caller gets
 * its own object. The two DataSets are read once and kept in static fields, so all later callers
 * share the same instances.
 */
using System;
using System.IO;
using System.Reflection;
using System.Data;
using System.Drawing;

namespace ZalriRix.Resource
{
	/// <summary>
	/// This is the central location for the input/out interface with all resourse files in the application.
	/// </summary>
	public class ResourcePool
	{
		#region Resourses
		/// <summary>
		/// Stays null until RepositoryDataSet is first read.
		/// </summary>
		private	static	DataSet	RepositoryItemCollection = null;
		private	static	DataSet VersionInfo = null;
		#endregion

		#region Commons
		/// <summary>
		/// Takes the full manifest name, meaning the default namespace plus the folder path plus
		/// the file name; GetManifestResourceStream returns null when no resource has that name.
		/// </summary>
		private static Stream getResource(string resourceName)
		{
			return Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
		}
		#endregion

		#region Serialized default Icons
		public static Icon ApplicationIcon
		{
			get
			{
				return new System.Drawing.Icon(getResource("ZalriRix.Resource.Image.application.small.ico"));
			}
		}

		public static Icon ActivityExistsIcon
		{
			get
			{
				return new System.Drawing.Icon(getResource("ZalriRix.Resource.Image.activity.exists.ico"));
			}
		}

		public static Icon ActivityIdleIcon
		{
			get
			{
				return new System.Drawing.Icon(getResource("ZalriRix.Resource.Image.activity.idle.ico"));
			}
		}
		#endregion

		#region Serialized default Bitmaps
		public static Bitmap NotifierSkinBMP
		{
			get
			{
				return new System.Drawing.Bitmap(getResource("ZalriRix.Resource.Image.notifier.skin.bmp"));
			}
		}

		public static Bitmap NotifierCloseBMP
		{
			get
			{
				return new System.Drawing.Bitmap(getResource("ZalriRix.Resource.Image.notifier.close.bmp"));
			}
		}
		#endregion

		#region Serialized Data Collections
		public static DataSet RepositoryDataSet
		{
			get
			{
				// Only the first access reads the XML. Later calls return the same DataSet, so any
				// change one caller makes is visible to every other caller.
				if(RepositoryItemCollection == null)
				{
					RepositoryItemCollection = new DataSet();
					RepositoryItemCollection.ReadXml(getResource("ZalriRix.Resource.Data.Repository.xml"));
				}

				return RepositoryItemCollection;
			}
		}

		public static DataSet VersionDataSet
		{
			get
			{
				// Reads the embedded version XML once, using the same cached pattern as
				// RepositoryDataSet.
				if(VersionInfo == null)
				{
					VersionInfo = new DataSet();
					VersionInfo.ReadXml(getResource("ZalriRix.Resource.Version.Version.xml"));
				}

				return VersionInfo;
			}
		}
		#endregion
	}
}
