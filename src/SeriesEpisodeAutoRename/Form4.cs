/*
 * Points the shared search-and-replace grid editor at Form1's series name lists. The base form's
 * Load and Save call these overrides, so only the array pair and the update flag differ from
 * Form3.
 */
namespace SeriesEpisodeAutoRename
{
	/// <summary>
	/// Bearbeitet die Such- und Ersetzliste der Seriennamen (SearchKeysSeriesName.csv).
	/// </summary>
	public class Form4 : FormSearchAndReplace
	{
		public Form4()
		{
			this.Text = "Serienname Such- und Ersetzliste bearbeiten";
		}

		protected override string[] GetSearchFor()
		{
			return InstanceRef.sSeriesNameSearchFor;
		}

		protected override string[] GetReplaceWith()
		{
			return InstanceRef.sSeriesNameReplaceWith;
		}

		protected override void SaveLists(string[] sSearchFor, string[] sReplaceWith)
		{
			InstanceRef.sSeriesNameSearchFor = sSearchFor;
			InstanceRef.sSeriesNameReplaceWith = sReplaceWith;
			// Set last, after both arrays.
			InstanceRef.bUpdateSeriesNameSearchForAndReplaceWith = true;
		}
	}
}
