using ZalriRix.Resource;

namespace ZalriRix.UI.UICClass {
	/// <summary>
	/// The notifier part of UIController: the one popup that showNotifier shows, drawn on the
	/// notifier skin and close box bitmaps.
	/// </summary>
	public partial class UIController {

		private static void CreateNotifier()
		{
			AffNotifier = new TaskbarNotifier(ResourcePool.NotifierSkinBMP, ResourcePool.NotifierCloseBMP);
		}
	}
}
