/*
 * Loads templates on first access into two collections: entries from the user's database and every
 * shared database, and favorites from the same sources. Access goes through a lazily built
 * singleton behind a lock.
 */
using System.Data.SQLite;

namespace olTemplatePhrases
{
	[System.Runtime.InteropServices.ComVisible(false)]
	internal class TemplatesData
	{
		private static TemplatesData instance;
		public static TemplatesData Instance
		{
			get
			{
				if (instance == null)
				{
					lock (lockObject)
					{
						// Checked again inside the lock so that two threads passing the outer
						// check together build only one instance.
						if (instance == null)
						{
							instance = new TemplatesData();
							instance.load();
						}
					}
				}
				return instance;
			}
		}

		private Templates Items = new Templates();
		private Templates Favorites = new Templates();

		public TemplatesData()
		{ }

		private void load()
		{
			// load user templates
			if (!string.IsNullOrEmpty(Settings.TemplatesDatabase))
			{
				TemplateInfo userinfo = new TemplateInfo(TemplateStatus.Active, Settings.TemplatesDatabase);
				Items.LoadFromSql(userinfo);

				userinfo = new TemplateInfo(TemplateStatus.Favorite, Settings.TemplatesDatabase);
				Favorites.LoadFromSql(userinfo);
			}

			// load sharing list
			if (Settings.SharingList.Count > 0)
			{
				foreach (string sharedPath in Settings.SharingList)
				{
					TemplateInfo sharedinfo = new TemplateInfo(TemplateStatus.Shared, sharedPath);
					Items.LoadFromSql(sharedinfo);

					// The flags are combined, so favorites loaded from a shared database carry
					// both statuses.
					sharedinfo = new TemplateInfo(TemplateStatus.Favorite | TemplateStatus.Shared, sharedPath);
					Favorites.LoadFromSql(sharedinfo);
				}
			}
		}

		private static object lockObject = new object();
	}
}
