/*
 * Points the shared search-and-replace grid editor at Form1's web search lists. The base form
 * loads rows through these getters and passes the edited arrays to SaveLists.
 */
namespace SeriesEpisodeAutoRename
{
	/// <summary>
	/// Bearbeitet die Such- und Ersetzliste für die Websuche (SearchKeysWeb.csv).
	/// </summary>
	public class Form3 : FormSearchAndReplace
	{
		public Form3()
		{
			this.Text = "Websuche Such- und Ersetzliste bearbeiten";
		}

		protected override string[] GetSearchFor()
		{
			return InstanceRef.sWebSearchFor;
		}

		protected override string[] GetReplaceWith()
		{
			return InstanceRef.sWebReplaceWith;
		}

		protected override void SaveLists(string[] sSearchFor, string[] sReplaceWith)
		{
			InstanceRef.sWebSearchFor = sSearchFor;
			InstanceRef.sWebReplaceWith = sReplaceWith;
			// Set only after both web arrays are assigned.
			InstanceRef.bUpdateWebSearchForAndReplaceWith = true;
		}
	}
}
