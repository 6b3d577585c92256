/*
 * Stores template folders and text templates in SQLite files and converts between their rows and
 * the program's item objects. Each database has tree, favorites and recycle tables with identical
 * columns, plus a content_rtf table whose row ids the other tables keep in rtfid. A TemplateInfo
 * decides which file is opened, and its Status decides which table is read or written. Methods
 * without a command or connection argument open their own connection under one shared lock, and
 * most of them write inside a transaction. Overloads that take a SQLiteCommand run on the caller's
 * connection, so a folder and all its descendants can go into a single transaction. CreateDatabase
 * builds the schema the other methods assume, and most methods catch every exception, so a failure
 * shows up only as a default result such as 0, -1, false, an empty string or an empty list.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;

namespace olTemplatePhrases
{
    /// <summary>
    /// Static, so every caller shares the lock, the background worker and the schema version
    /// declared below.
    /// </summary>
    public static class SQLiteAccessor
    {
        #region "Variables"

        /// <summary>
        /// Counts how many of the four required table names exist in sqlite_master. tablesExist
        /// accepts the file only when the count is exactly 4, so a file missing any one table is
        /// reported as not being a templates database.
        /// </summary>
        private static string tables_exists = @"SELECT COUNT(name) FROM sqlite_master WHERE type='table' AND (name='tree' OR name='favorites' OR name='recycle' OR name='content_rtf')";


        private static string table_main = @"tree";
        private static string table_favorites = @"favorites";
        private static string table_recycle = @"recycle";
        /// <summary>
        /// Shared databases use the same tree table as the main database. Only the file that
        /// getConnection opens sets them apart, not the table name.
        /// </summary>
        private static string table_shared = @"tree";
        private static string table_content_rtf = @"content_rtf";

        /// <summary>
        /// One template for the three item tables, with {0} filled by tree, favorites or recycle.
        /// Because all three get identical columns, a row can be copied between them with the
        /// single sql_insert. The queries below treat imageindex 0 or 1 as a folder. created,
        /// modified and used hold DateTime.ToBinary values.
        /// </summary>
        private static string sql_createDatabase_table = @"CREATE TABLE IF NOT EXISTS {0} (id integer primary key autoincrement, hint TEXT, name TEXT, content TEXT, rtfid int, expanded int DEFAULT 0, imageindex INTEGER  DEFAULT -1, imageindex2 INTEGER DEFAULT -1, shortcut TEXT DEFAULT '', smarttag TEXT DEFAULT '', created INTEGER , modified INTEGER, used INTEGER, count INTEGER DEFAULT 0, position INTEGER DEFAULT -1, parentid INTEGER DEFAULT -1)";
        private static string sql_createDatabase_content_rtf_table = @"CREATE TABLE IF NOT EXISTS content_rtf (id integer primary key autoincrement, rtf BLOB)";
        /// <summary>
        /// Indexes parentid on tree only. GetTemplatesTree filters by parentid once for every
        /// folder it visits.
        /// </summary>
        private static string sql_createDatabase_main_index = @"CREATE INDEX IF NOT EXISTS parentId ON tree (parentid)";

        /// <summary>
        /// Column lists shared by the folder and template queries. The readers below look these
        /// columns up by name.
        /// </summary>
        private static string strSelectFolderFields = "SELECT id, hint, name, expanded, created, modified, used, parentid, position ";
        private static string strSelectTemplateFields = "SELECT id, hint, name, content, imageindex, imageindex2, shortcut, smarttag, created, modified, used, count, parentid, position, rtfid, expanded ";


        /// <summary>
        /// Folders are the rows with imageindex 0 or 1. They are sorted by parent and then by
        /// position, so the children of one parent come out together in display order. The
        /// favorites query sorts the same way; the recycle query sorts by parent only.
        /// </summary>
        private static string sql_selectAllFolder = strSelectFolderFields + "FROM tree WHERE imageindex = 0 or imageindex = 1 ORDER BY ParentId, position";
        private static string sql_selectFavoritesFolder = strSelectFolderFields + "FROM favorites WHERE imageindex = 0 or imageindex = 1 ORDER BY ParentId, position";
        private static string sql_selectDeletedFolder = strSelectFolderFields + "FROM recycle WHERE imageindex = 0 or imageindex = 1 ORDER BY ParentId";

        /// <summary>
        /// Templates are every row whose imageindex is neither 0 nor 1, sorted by position across
        /// all parents.
        /// </summary>
        private static string sql_selectAllTemplates = strSelectTemplateFields + " FROM tree WHERE imageindex <> 0 and imageindex <> 1 ORDER BY position";
        /// <summary>
        /// Returns the direct children of one parent in id order, which is insertion order. A
        /// top-level item has parentid -1, the column default.
        /// </summary>
        private static string sql_selectItems_by_id = strSelectTemplateFields + " FROM tree WHERE parentid=@parentid ORDER BY id";
        private static string sql_selectItems_favorite = strSelectTemplateFields + " FROM tree WHERE imageindex2=17 ORDER BY position";
        /// <summary>
        /// {0} receives a row count from the settings. Rows whose count is 0 are skipped, so rows
        /// reset by clearRecent drop out. Example: a setting of 10 returns the ten rows with the
        /// latest used value among those with a non-zero count.
        /// </summary>
        private static string sql_selectRecentTemplates_ByDate = strSelectTemplateFields + " FROM tree WHERE imageindex <> 0 and imageindex <> 1 and count <> 0 ORDER BY used DESC LIMIT {0}";
        private static string sql_selectDeletedTemplates = strSelectTemplateFields + " FROM recycle WHERE imageindex <> 0 and imageindex <> 1 ORDER BY position";
        private static string sql_selectFavoriteTemplates = strSelectTemplateFields + " FROM favorites WHERE imageindex <> 0 and imageindex <> 1 ORDER BY position";

        /// <summary>
        /// Finds an item's content_rtf id through its GUID, which the item tables store as text in
        /// hint.
        /// </summary>
        private static string sql_get_rtfid = @"SELECT rtfid FROM tree WHERE hint=@hint";

        /// <summary>
        /// Shared by every insert, with {0} choosing the table. The item's GUID goes into hint,
        /// while id is a new autoincrement value that the callers read back through
        /// last_insert_rowid.
        /// </summary>
        private static string sql_insert = @"INSERT INTO {0} (hint, name, content, rtfid, expanded, imageindex, imageindex2, shortcut, smarttag, created, modified, used, count, position, parentid) VALUES (@hint, @name, @content, @rtfid, @expanded, @imageindex, @imageindex2, @shortcut, @smarttag, @created, @modified, @used, @count,  @position, @parentid)";
        private static string sql_update = @"UPDATE {0} SET hint=@hint, name=@name, content=@content, rtfid=@rtfid, expanded=@expanded, imageindex=@imageindex, imageindex2=@imageindex2, shortcut=@shortcut, smarttag=@smarttag, created=@created, modified=@modified, used=@used, count=@count, position=@position, parentid=@parentid WHERE id=@id";
        /// <summary>
        /// Changes only position, so reindexing leaves every other stored column as it is.
        /// </summary>
        private static string sql_update_reindex = @"UPDATE {0} SET position=@position WHERE id=@id";
        /// <summary>
        /// Opens a slot before an insert by moving every sibling at or after the target position
        /// down by one. Example: siblings at 0, 1 and 2 with an insert at 1 end up at 0, 2 and 3,
        /// and the new row takes 1.
        /// </summary>
        private static string sql_update_position = @"UPDATE {0} SET position=position+1 WHERE parentid=@parentid AND position >=@position";

        private static string sql_select_rtf = @"SELECT rtf FROM content_rtf WHERE id=@id";
        private static string sql_update_rtf = @"UPDATE content_rtf SET rtf=@rtf WHERE id=@id";
        private static string sql_insert_rtf = @"INSERT INTO content_rtf (rtf) VALUES(@rtf)";

        /// <summary>
        /// Deletes by row id within one table. The GUID variant below finds the same item's copy in
        /// another table, where its row id differs.
        /// </summary>
        private static string sql_delete = @"DELETE FROM {0} WHERE id=@id";
        private static string sql_delete_by_guid = @"DELETE FROM {0} WHERE hint=@hint";

        /// <summary>
        /// Resets only count. The recent query skips rows whose count is 0, so this empties the
        /// recent list and touches nothing else.
        /// </summary>
        private static string sql_clear_recent_stat = "update tree set count=0";

        /// <summary>
        /// Re-parents orphans: any tree row whose parentid names no existing row gets -1.
        /// GetTemplatesTree walks down from -1, so those rows become reachable again as top-level
        /// items.
        /// </summary>
        private static string sql_fix_database = @"update tree set parentid = -1 WHERE parentid <> -1 and (parentid not in (select id from tree))";

        /// <summary>
        /// The path methods here get their file from FullDatabaseFileName, whose local variable of
        /// the same name hides this field inside that method.
        /// </summary>
        internal static string databaseFileName = "templates.data";

       private static long mVersion = 0;

       
        /// <summary>
        /// Taken by most public methods, so only one of those operations touches a database at a
        /// time across threads. C# locks are reentrant, so the recursion in GetTemplatesTree and
        /// nested calls on the same thread do not block themselves.
        /// </summary>
        readonly static object lockedObject = new object();
        /// <summary>
        /// A single worker shared by every reindexRowsBk call.
        /// </summary>
        private static BackgroundWorker _bw = new BackgroundWorker();

        /// <summary>
        /// Packs the list and its TemplateInfo into the one argument that
        /// BackgroundWorker.RunWorkerAsync accepts.
        /// </summary>
        private struct TemplatesObj
        {
            public Templates itemList;
            public TemplateInfo info;
        }
        #endregion

        #region "Generale database function"

        /// <summary>
        /// Runs on the caller's command, so it uses that command's connection and any transaction
        /// already set on it. It returns the number of rows re-parented, or 0 when the update
        /// throws.
        /// </summary>
        public static long fixDatabase(TemplateInfo info, SQLiteCommand sql)
        {
            lock (lockedObject)
            {
                int res = 0;
                try
                {
                    sql.CommandText = sql_fix_database;
                    res = sql.ExecuteNonQuery();

                }
                catch (Exception)
                {


                }
                finally
                {
                }
                return res;
            }
        }

        /// <summary>
        /// Checks the main database. A TemplateInfo with Active status always resolves to the
        /// configured file in FullDatabaseFileName.
        /// </summary>
        public static bool tablesExist()
        {
            return tablesExist(new TemplateInfo(TemplateStatus.Active, ""));
        }

        /// <summary>
        /// Whether the database the info names holds the tables of a templates database.
        /// </summary>
        public static bool tablesExist(TemplateInfo info)
        {
            lock (lockedObject)
            {
                bool res = false;


                SQLiteConnection connection = null;
                try
                {
                    // Opens the file read-only because the check never writes. Any failure to open
                    // or query lands in the catch and yields false.
                    connection = getConnection(info, true);
                    connection.Open();

                    SQLiteCommand command = new SQLiteCommand(tables_exists, connection);
                    // Convert unboxes the scalar from COUNT. Only a count of exactly 4 counts as a
                    // complete schema.
                    res = Convert.ToInt16(command.ExecuteScalar()) == 4;
                }
                catch (Exception ex)
                {

                }
                finally
                {
                    if (connection != null)
                    {
                        connection.Close();
                        connection = null;
                    }
                }

                return res;
            }
        }


        /// <summary>
        /// Reads SQLite's user_version header field, which is 0 in a file that never set it. The
        /// method also returns 0 when the file can't be opened or read.
        /// </summary>
        public static long getVersion(TemplateInfo status)
        {
            lock (lockedObject)
            {
                long res = 0;

                SQLiteConnection connection = null;

                try
                {
                    connection = getConnection(status, true);
                    connection.Open();

                    SQLiteCommand command = new SQLiteCommand("PRAGMA user_version", connection);
                    object val = command.ExecuteScalar();
                    if (val != null)
                    {
                        // SQLite reports user_version as a 64-bit integer, so the unboxing cast to
                        // long matches its type.
                        res = (long)val;
                    }


                }
                catch (Exception ex)
                {

                }
                finally
                {
                    if (connection != null)
                    {
                        connection.Close();
                        connection = null;
                    }
                }

                return res;
            }
        }
        /// <summary>
        /// Writes user_version through a writable connection of its own. The number is put straight
        /// into the statement text; a long renders as digits with an optional minus sign.
        /// </summary>
        private static void setVersion(long version, TemplateInfo status)
        {
            lock (lockedObject)
            {
                SQLiteConnection connection = null;


                try
                {
                    connection = getConnection(status, false);
                    connection.Open();

                    SQLiteCommand sql = new SQLiteCommand(connection);
                    SQLiteTransaction trans = connection.BeginTransaction();
                    sql.Transaction = trans;

                    sql.CommandText = "PRAGMA user_version = " + version.ToString();
                    sql.ExecuteNonQuery();

                    trans.Commit();
                    return;
                }
                catch (Exception ex)
                {

                }
                finally
                {

                    if (connection != null)
                    {
                        connection.Close();
                        connection = null;
                    }
                }
            }

        }

        /// <summary>
        /// CreateDatabase calls this before it stores the new version. With an empty body, a
        /// version change only rewrites the number.
        /// </summary>
        private static void onUpgrade(long version, long mNewVersion)
        {

            //No logic
        }
        /// <summary>
        /// Counterpart of onUpgrade, called when the stored version is above mVersion.
        /// </summary>
        private static void onDowngrade(long version, long mNewVersion)
        {
            //No logic
        }

        /// <summary>
        /// Any TemplateInfo with the Active flag, or with an empty file name, maps to
        /// Settings.TemplatesDatabase; every other TemplateInfo uses its own FileName. Example:
        /// Status Shared with FileName x.data opens x.data, while Status Shared with an empty name
        /// opens the main database.
        /// </summary>
        public static string FullDatabaseFileName(TemplateInfo info)
        {
            string databaseFileName = "";
            if (info.Status.HasFlag(TemplateStatus.Active) || info.FileName == "")
            {
                databaseFileName = Settings.TemplatesDatabase;
            }
            else
            {
                databaseFileName = info.FileName;
            }
            return databaseFileName;
        }

        /// <summary>
        /// Builds the connection but does not open it; callers call Open themselves. readOnly goes
        /// into the connection string as True or False. The method returns null when building the
        /// path or the connection throws.
        /// </summary>
        internal static SQLiteConnection getConnection(TemplateInfo status, bool readOnly)
        {
            try
            {
                var databaseFileNameTmp = FullDatabaseFileName(status);


                // A path that begins with a backslash gets one more in front before it goes into
                // the connection string. Example: \\srv\x.data becomes \\\srv\x.data.
                if (databaseFileNameTmp.StartsWith(@"\"))
                {
                    databaseFileNameTmp = @"\" + databaseFileNameTmp;
                }


                return new SQLiteConnection(String.Format(@"Data Source={0};Version=3;Read Only={1};", databaseFileNameTmp, readOnly));
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Handles both new and existing files. A missing or zero-length file is created with the
        /// tree, favorites, recycle and content_rtf tables, the parentid index and user_version 0.
        /// An existing file only has its stored version compared with mVersion. Any exception is
        /// swallowed, so a failed creation leaves the file in whatever state it reached.
        /// </summary>
        public static void CreateDatabase(TemplateInfo status)
        {
            try
            {
                if (File.Exists(FullDatabaseFileName(status)))
                {
                    var fi = new FileInfo(FullDatabaseFileName(status));
                    // A zero-length file has no schema but would pass the existence test below, so
                    // it is deleted and rebuilt.
                    if (fi.Length == 0)
                    {
                        File.Delete(FullDatabaseFileName(status));
                    }
                }

                if (!File.Exists(FullDatabaseFileName(status)))
                {
                    // The containing directory is created first so that the file can be created
                    // inside it.
                    var path = Path.GetDirectoryName(FullDatabaseFileName(status));
                    if (!Directory.Exists(path))
                    {
                        Directory.CreateDirectory(path);
                    }


                    SQLiteConnection.CreateFile(FullDatabaseFileName(status));
                    SQLiteConnection connection = null;
                    try
                    {
                        connection = getConnection(status, false);
                        // When getConnection fails, the file just created stays empty. A later
                        // call sees it as zero-length and rebuilds it.
                        if (connection == null)
                        {
                            return;
                        }

                        connection.Open();


                        SQLiteCommand command = new SQLiteCommand(String.Format(sql_createDatabase_table, table_main), connection);
                        command.ExecuteNonQuery();

                        command = new SQLiteCommand(sql_createDatabase_main_index, connection);
                        command.ExecuteNonQuery();

                        command = new SQLiteCommand(String.Format(sql_createDatabase_table, table_favorites), connection);
                        command.ExecuteNonQuery();

                        command = new SQLiteCommand(String.Format(sql_createDatabase_table, table_recycle), connection);
                        command.ExecuteNonQuery();

                        command = new SQLiteCommand(sql_createDatabase_content_rtf_table, connection);
                        command.ExecuteNonQuery();
                    }
                    finally
                    {
                        if (connection != null)
                        {
                            connection.Close();
                            connection = null;
                        }
                    }
                    // Stamps version 0 on the new file. setVersion opens its own connection, which
                    // is why this runs after the creating connection is closed.
                    setVersion(0, status);

                }
                else
                {
                    long curVersion = getVersion(status);
                    // With mVersion at 0, any other stored value takes the downgrade branch and is
                    // reset. Example: a stored 3 calls onDowngrade(3, 0) and then setVersion(0).
                    if (curVersion != mVersion)
                    {

                        if (curVersion > mVersion)
                        {
                            onDowngrade(curVersion, mVersion);
                        }
                        if (curVersion < mVersion)
                        {
                            onUpgrade(curVersion, mVersion);
                        }
                        setVersion(mVersion, status);
                    }

                }
            }
            catch (Exception ex)
            {

            }
        }

        #endregion
        /// <summary>
        /// Builds the item tree one level at a time. It reads one parent's children, then calls
        /// itself for each folder with that folder's TreeId as parentID, always on the same
        /// command. The default -1 starts from the top level. Items are folders or templates
        /// depending on imageindex, and each one keeps the TemplateInfo it was loaded with.
        /// </summary>
        public static Templates GetTemplatesTree(TemplateInfo info, SQLiteCommand sql, long parentID = -1)
        {
            lock (lockedObject)
            {
                Templates res = new Templates();

                try
                {
                    if (info.Status.HasFlag(TemplateStatus.Favorite))
                    {
                        sql.CommandText = sql_selectItems_favorite;
                    }
                    else
                    {
                        sql.CommandText = sql_selectItems_by_id;
                    }

                    // Bound for the favorite query as well, even though that query text does not
                    // reference it.
                    sql.Parameters.Add(new SQLiteParameter("@parentid", parentID));


                    SQLiteDataReader reader = sql.ExecuteReader();
                    while (reader.Read())
                    {
                        BaseTemplateItem item;
                        // imageindex 0 or 1 marks a folder. Any other value marks a template,
                        // whose imageindex is kept as ShortCutIndex.
                        if (Convert.ToInt16(reader["imageindex"]) == 1 || Convert.ToInt16(reader["imageindex"]) == 0) //it is a folder
                        {
                            item = new FolderItem(Guid.Empty, reader["name"].ToString(), Convert.ToBoolean(reader["expanded"]), Convert.ToInt32(reader["parentId"]), Convert.ToInt32(reader["id"]), Convert.ToInt32(reader["position"]), info);

                            // An empty hint would make new Guid throw. On import, fresh ids are
                            // made so that imported items never collide with the GUIDs of items
                            // already stored. The constructor call above takes Guid.Empty, so
                            // the hint is only parsed here.
                            if (reader["hint"].ToString() == "" || info.Status == TemplateStatus.Import) // This condition we need to have the answer the first time we import
                            {
                                item.ID = Guid.NewGuid();
                            }
                            else
                            {
                                item.ID = new Guid(reader["hint"].ToString());
                            }
                        }
                        else
                        {
                            // Dates are rebuilt with DateTime.FromBinary from the longs that the
                            // write methods store with ToBinary.
                            item = new TemplateItem(new Guid(reader["hint"].ToString()), reader["name"].ToString(), reader["content"].ToString(), reader["smartTag"].ToString(), reader["shortCut"].ToString(), DateTime.FromBinary(Convert.ToInt64(reader["created"])), DateTime.FromBinary(Convert.ToInt64(reader["used"])), DateTime.FromBinary(Convert.ToInt64(reader["modified"])), Convert.ToInt32(reader["id"]), Convert.ToInt32(reader["parentId"]), Convert.ToInt32(reader["position"]), Convert.ToInt32(reader["rtfid"]), Convert.ToInt32(reader["id"]), Convert.ToInt32(reader["parentId"]), Convert.ToInt32(reader["position"]), info);

                            if (reader["hint"].ToString() == "" || info.Status == TemplateStatus.Import) // This condition we need to have the answer the first time we import
                            {
                                item.ID = Guid.NewGuid();
                            }
                            else
                            {
                                item.ID = new Guid(reader["hint"].ToString());
                            }

                            (item as TemplateItem).ShortCutIndex = Convert.ToInt32(reader["imageIndex"]);

                            // On import the stored imageindex2 is ignored and Favorite is set to
                            // -1, so imported templates do not carry the source file's value.
                            if (info.Status == TemplateStatus.Import)
                            {
                                (item as TemplateItem).Favorite = -1;
                            }
                            else
                            {
                                (item as TemplateItem).Favorite = Convert.ToInt32(reader["imageIndex2"]);
                            }

                        }
                        res.Add(item);

                    }
                    // The reader is closed before any recursion, because the recursive calls run
                    // new queries on this same command.
                    reader.Close();
                    reader = null;
                    // Children are loaded only after the whole current level has been read, and
                    // recursion stops at folders with no children. Example: a top-level folder
                    // with TreeId 5 triggers a query for parentid 5.
                    foreach (BaseTemplateItem i in res)
                    {
                        if (i is FolderItem)
                        {
                            (i as FolderItem).Items.AddRange(GetTemplatesTree(info, sql, i.TreeId));
                        }
                    }

                    // When a shared database has more than one top-level item, they are wrapped in
                    // a single new folder named after the file without its extension; for example,
                    // team.data gives team. With one or no top-level items, the if exits without
                    // returning and the final return hands back the unwrapped list.
                    if (info.Status.HasFlag(TemplateStatus.Shared) && parentID == -1)
                    {
                        if (res.Count > 1)
                        {

                            var parent = new FolderItem(Guid.NewGuid(), Path.GetFileNameWithoutExtension(info.FileName), true);
                            // The wrapper folder gets a new TemplateInfo with the same status and
                            // file as the shared source.
                            parent.info = new TemplateInfo(info.Status, info.FileName);

                            parent.Items.AddRange(res);
                            var root = new Templates();
                            root.Add(parent);
                            return root;
                        }
                    }
                    else
                    {
                        return res;
                    }




                }
                catch (Exception ex)
                {


                }
                finally
                {
                }

                return res;
            }
        }


        /// <summary>
        /// Returns folder rows as a flat list of RawTemplateItem in the table's sort order; the
        /// caller rebuilds nesting from ParentId. Favorite, SharedFavorite and SharedProtected read
        /// favorites, Deleted reads recycle, and every other status reads tree. Recent returns an
        /// empty list without running a query.
        /// </summary>
        public static List<RawTemplateItem> getFolders(TemplateInfo info, SQLiteCommand sql)
        {
            lock (lockedObject)
            {
                List<RawTemplateItem> res = new List<RawTemplateItem>();

                try
                {
                    string strSQL = string.Empty;
                    switch (info.Status)
                    {
                        case TemplateStatus.Active:
                            strSQL = sql_selectAllFolder;
                            break;
                        case TemplateStatus.Import:
                            strSQL = sql_selectAllFolder;
                            break;
                        case TemplateStatus.Export:
                            strSQL = sql_selectAllFolder;
                            break;
                        case TemplateStatus.Recent:
                            return res;

                        case TemplateStatus.Favorite:
                            strSQL = sql_selectFavoritesFolder;
                            break;
                        case TemplateStatus.Deleted:
                            strSQL = sql_selectDeletedFolder;
                            break;
                        case TemplateStatus.Virtual:
                            strSQL = sql_selectAllFolder;
                            break;
                        case TemplateStatus.Shared:
                            strSQL = sql_selectAllFolder;
                            break;
                        case TemplateStatus.SharedFavorite:
                            strSQL = sql_selectFavoritesFolder;
                            break;
                        case TemplateStatus.SharedProtected:
                            strSQL = sql_selectFavoritesFolder;
                            break;
                        default:
                            strSQL = sql_selectAllFolder;
                            break;
                    }


                    // Runs on the caller's command and connection, so the caller owns opening and
                    // closing them.
                    sql.CommandText = strSQL;
                    SQLiteDataReader reader = sql.ExecuteReader();
                    while (reader.Read())
                    {
                        RawTemplateItem item = new RawTemplateItem();
                        item.TreeId = Convert.ToInt32(reader["id"]);
                        item.ParentId = Convert.ToInt32(reader["parentId"]);
                        item.Position = Convert.ToInt32(reader["position"]);

                        item.Expanded = Convert.ToBoolean(reader["expanded"]);
                        item.Created = DateTime.FromBinary(Convert.ToInt64(reader["created"]));

                        if (reader["hint"].ToString() == "" || info.Status == TemplateStatus.Import) // This condition we need to have the answer the first time we import
                        {
                            item.ID = Guid.NewGuid();
                        }
                        else
                        {
                            item.ID = new Guid(reader["hint"].ToString());
                        }

                        item.Modified = DateTime.FromBinary(Convert.ToInt64(reader["modified"]));
                        item.Name = reader["name"].ToString();
                        item.Used = DateTime.FromBinary(Convert.ToInt64(reader["used"]));
                        res.Add(item);
                    }
                    reader.Close();
                    reader = null;
                }
                catch (Exception ex)
                {

                }
                finally
                {
                }
                return res;
            }
        }

        /// <summary>
        /// Returns template rows as a flat list of RawTemplateItem, including their text and rtf
        /// id. Recent reads tree, limited by the setting. Favorite, SharedFavorite and
        /// SharedProtected read favorites, Deleted reads recycle, and every other status reads
        /// tree.
        /// </summary>
        public static List<RawTemplateItem> getTemplates(TemplateInfo info, SQLiteCommand sql)
        {
            lock (lockedObject)
            {
                List<RawTemplateItem> res = new List<RawTemplateItem>();

                try
                {

                    string strSQL = string.Empty;

                    SQLiteDataReader reader;
                    RawTemplateItem item;

                    switch (info.Status)
                    {
                        case TemplateStatus.Active:
                            strSQL = sql_selectAllTemplates;
                            break;
                        case TemplateStatus.Import:
                            strSQL = sql_selectAllTemplates;
                            break;
                        case TemplateStatus.Export:
                            strSQL = sql_selectAllTemplates;
                            break;
                        case TemplateStatus.Recent:
                            // The setting is formatted straight into LIMIT; an int renders as
                            // digits, so the SQL stays well formed. A negative value makes SQLite
                            // apply no upper bound.
                            int retLastRecent = Settings.RememberLastRecentEntries;


                            strSQL = string.Format(sql_selectRecentTemplates_ByDate, retLastRecent);
                            break;
                        case TemplateStatus.Favorite:
                            strSQL = sql_selectFavoriteTemplates;
                            break;
                        case TemplateStatus.Deleted:
                            strSQL = sql_selectDeletedTemplates;
                            break;
                        case TemplateStatus.Virtual:
                            strSQL = sql_selectAllTemplates;
                            break;
                        case TemplateStatus.Shared:
                            strSQL = sql_selectAllTemplates;
                            break;
                        case TemplateStatus.SharedFavorite:
                            strSQL = sql_selectFavoriteTemplates;
                            break;
                        case TemplateStatus.SharedProtected:
                            strSQL = sql_selectFavoriteTemplates;
                            break;
                        default:
                            strSQL = sql_selectAllTemplates;
                            break;
                    }


                    sql.CommandText = strSQL;
                    reader = sql.ExecuteReader();
                    while (reader.Read())
                    {
                        item = new RawTemplateItem();
                        item.TreeId = Convert.ToInt32(reader["id"]);
                        item.ParentId = Convert.ToInt32(reader["parentId"]);
                        item.Position = Convert.ToInt32(reader["position"]);
                        // RtfId links the row to its content_rtf entry, which getRtfTemplate reads
                        // separately.
                        item.RtfId = Convert.ToInt32(reader["rtfid"]);

                        item.Name = reader["name"].ToString();
                        item.Count = Convert.ToInt32(reader["count"]);
                        item.Created = DateTime.FromBinary(Convert.ToInt64(reader["created"]));

                        if (reader["hint"].ToString() == "" || info.Status == TemplateStatus.Import) // This condition we need to have the answer the first time we import
                        {
                            item.ID = Guid.NewGuid();
                        }
                        else
                        {
                            item.ID = new Guid(reader["hint"].ToString());
                        }
                        item.ShortCutIndex = Convert.ToInt32(reader["imageIndex"]);
                        // As in GetTemplatesTree, import sets Favorite to -1 instead of reading
                        // imageIndex2.
                        if (info.Status == TemplateStatus.Import)
                        {
                            item.Favorite = -1;
                        }
                        else
                        {
                            item.Favorite = Convert.ToInt32(reader["imageIndex2"]);
                        }

                        item.Modified = DateTime.FromBinary(Convert.ToInt64(reader["modified"]));

                        item.ShortCut = reader["shortCut"].ToString();
                        item.SmartTag = reader["smartTag"].ToString();

                        item.Text = reader["content"].ToString();

                        item.Used = DateTime.FromBinary(Convert.ToInt64(reader["used"]));

                        res.Add(item);
                    }
                    reader.Close();
                    reader = null;

                }
                catch (Exception ex)
                {

                }
                finally
                {
                }
                return res;
            }
        }

        /// <summary>
        /// Writes the folder row in its own transaction and stores the new row id in TreeId. It
        /// then writes all descendants in a second transaction, using that id as their parent.
        /// Virtual status writes nothing and returns -1. If the first insert fails, TreeId becomes
        /// -1 and the children are written as top-level items.
        /// </summary>
        public static long insertFolder(FolderItem folder, TemplateInfo info)
        {
            if (info.Status == TemplateStatus.Virtual)
            {
                return -1;
            }

            long retVal = insertRow(new RawTemplateItem(folder), info);
            folder.TreeId = retVal;
            insertBranch(folder.Items, folder, info);


            return retVal;
        }

        /// <summary>
        /// Deletes the folder row and then every descendant, depth first, on one command in one
        /// transaction. With toRecycle, each row is copied into recycle before it is removed. The
        /// private deleteRow catches its own errors, so a row that fails is skipped and the commit
        /// still covers the others.
        /// </summary>
        public static void deleteFolder(FolderItem folder, TemplateInfo status, bool toRecycle)
        {
            lock (lockedObject)
            {
                SQLiteConnection connection = null;
                try
                {
                    connection = getConnection(status, false);
                    connection.Open();
                    SQLiteCommand sql = new SQLiteCommand(connection);
                    SQLiteTransaction trans = connection.BeginTransaction();
                    sql.Transaction = trans;

                    deleteRow(new RawTemplateItem(folder), status, toRecycle, sql);
                    deleteBranch(folder.Items, status, toRecycle, sql);
                    trans.Commit();
                    return;
                }
                catch (Exception ex)
                {

                }
                finally
                {
                    if (connection != null)
                    {
                        connection.Close();
                        connection = null;
                    }
                }
            }
        }




        /// <summary>
        /// Public entry point that opens one connection and one transaction for a whole list of
        /// items and their subfolders.
        /// </summary>
        public static void insertBranch(Templates items, FolderItem parentFolder, TemplateInfo status)
        {
            lock (lockedObject)
            {
                SQLiteConnection connection = null;
                try
                {
                    connection = getConnection(status, false);
                    connection.Open();

                    SQLiteCommand sql = new SQLiteCommand(connection);
                    SQLiteTransaction trans = connection.BeginTransaction();
                    sql.Transaction = trans;


                    insertBranch(items, parentFolder, status, sql);

                    trans.Commit();
                    return;
                }
                catch (Exception ex)
                {

                }
                finally
                {
                    if (connection != null)
                    {
                        connection.Close();
                        connection = null;
                    }
                }
            }
        }
        /// <summary>
        /// Walks the list in order. Each template first has its rtf text stored, and the returned
        /// content_rtf id goes into RtfId before the template row is written. Each folder gets its
        /// new TreeId before the recursion, because its children need that id as ParentId. Example:
        /// a folder inserted as row 40 gives its children ParentId 40.
        /// </summary>
        private static void insertBranch(Templates items, FolderItem parentFolder, TemplateInfo status, SQLiteCommand sql)
        {
            // A null parentFolder puts the items at the top level with ParentId -1.
            items.Parent = parentFolder;
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i] is TemplateItem)
                {
                    TemplateItem ti = items[i] as TemplateItem;
                    ti.ParentId = parentFolder != null ? parentFolder.TreeId : -1;
                    ti.RtfId = insertRtf(ti.RtfText, status, sql);
                    insertRow(new RawTemplateItem(items[i]), status, sql);
                }
                else
                {

                    (items[i] as FolderItem).ParentId = parentFolder != null ? parentFolder.TreeId : -1;
                    (items[i] as FolderItem).TreeId = insertRow(new RawTemplateItem(items[i]), status, sql);
                    insertBranch((items[i] as FolderItem).Items, (items[i] as FolderItem), status, sql);
                }
            }
        }
        /// <summary>
        /// Depth first: each item is removed, and if it is a folder its children are removed before
        /// the next sibling.
        /// </summary>
        private static void deleteBranch(Templates items, TemplateInfo status, bool toRecycle, SQLiteCommand sql)
        {
            for (int i = 0; i < items.Count; i++)
            {

                deleteRow(new RawTemplateItem(items[i]), status, toRecycle, sql);

                if (items[i] is FolderItem)
                {
                    deleteBranch((items[i] as FolderItem).Items, status, toRecycle, sql);
                }
            }
        }

        /// <summary>
        /// Writes a prepared list in one transaction without shifting siblings and without
        /// returning ids. Deleted status writes into tree, Favorite and SharedProtected into
        /// favorites, and every other status into tree.
        /// </summary>
        public static void insertRows(List<RawTemplateItem> itemList, TemplateInfo status)
        {
            lock (lockedObject)
            {
                SQLiteConnection connection = null;
                try
                {
                    connection = getConnection(status, false);
                    connection.Open();

                    SQLiteCommand sql = new SQLiteCommand(connection);
                    SQLiteTransaction trans = connection.BeginTransaction();
                    sql.Transaction = trans;

                    switch (status.Status)
                    {
                        case TemplateStatus.Favorite:
                            sql.CommandText = String.Format(sql_insert, table_favorites);
                            break;
                        case TemplateStatus.Deleted:
                            sql.CommandText = String.Format(sql_insert, table_main);
                            break;
                        case TemplateStatus.SharedProtected:
                            sql.CommandText = String.Format(sql_insert, table_favorites);
                            break;
                        default:
                            sql.CommandText = String.Format(sql_insert, table_main);
                            break;

                    }
                    foreach (RawTemplateItem item in itemList)
                    {
                        sql.Parameters.Add(new SQLiteParameter("@hint", item.ID.ToString()));
                        sql.Parameters.Add(new SQLiteParameter("@name", item.Name));
                        sql.Parameters.Add(new SQLiteParameter("@content", item.Text));

                        //If is from export we need to clean the image info
                        if (status.Status == TemplateStatus.Export)
                        {
                            // Export clears per-user data before writing. ShortCutIndex above 1
                            // becomes -1, while the folder markers 0 and 1 stay, so folders remain
                            // folders; Favorite becomes -1, ShortCut empty and Count 0.
                            // RawTemplateItem is a reference type here, since its properties are
                            // assigned through the foreach variable, so the caller's items change
                            // too.
                            item.ShortCutIndex = item.ShortCutIndex > 1 ? -1 : item.ShortCutIndex;
                            item.Favorite = -1;
                            item.ShortCut = "";
                            item.Count = 0;
                        }
                        sql.Parameters.Add(new SQLiteParameter("@imageindex", item.ShortCutIndex));
                        sql.Parameters.Add(new SQLiteParameter("@imageindex2", item.Favorite));
                        sql.Parameters.Add(new SQLiteParameter("@shortcut", item.ShortCut));
                        sql.Parameters.Add(new SQLiteParameter("@count", item.Count));
                        sql.Parameters.Add(new SQLiteParameter("@smarttag", item.SmartTag));
                        sql.Parameters.Add(new SQLiteParameter("@created", item.Created.ToBinary()));
                        sql.Parameters.Add(new SQLiteParameter("@modified", item.Modified.ToBinary()));
                        sql.Parameters.Add(new SQLiteParameter("@used", item.Used.ToBinary()));
                        sql.Parameters.Add(new SQLiteParameter("@parentid", item.ParentId));
                        sql.Parameters.Add(new SQLiteParameter("@position", item.Position));
                        sql.Parameters.Add(new SQLiteParameter("@rtfid", item.RtfId));

                        sql.Parameters.Add(new SQLiteParameter("@expanded", item.Expanded));
                        sql.ExecuteNonQuery();
                    }
                    trans.Commit();
                    return;
                }
                catch (Exception ex)
                {

                }
                finally
                {
                    if (connection != null)
                    {
                        connection.Close();
                        connection = null;
                    }
                }
            }
        }

        /// <summary>
        /// Runs on the caller's command and transaction in three steps: shift the siblings at or
        /// after item.Position, insert the row, then return last_insert_rowid, the new row's id. It
        /// returns -1 if any step throws; an earlier step may already have run inside the caller's
        /// transaction by then.
        /// </summary>
        public static long insertRow(RawTemplateItem item, TemplateInfo status, SQLiteCommand sql)
        {

            long retVal = -1;
            try
            {


                switch (status.Status)
                {
                    case TemplateStatus.Favorite:
                        sql.CommandText = String.Format(sql_update_position, table_favorites);
                        break;
                    case TemplateStatus.SharedProtected:
                        sql.CommandText = String.Format(sql_update_position, table_favorites);
                        break;
                    default:
                        sql.CommandText = String.Format(sql_update_position, table_main);
                        break;
                }



                // Clears parameters left on the shared command by earlier statements, so each
                // statement sees only its own.
                sql.Parameters.Clear();

                sql.Parameters.Add(new SQLiteParameter("@parentid", item.ParentId));
                sql.Parameters.Add(new SQLiteParameter("@position", item.Position));

                sql.ExecuteNonQuery();



                switch (status.Status)
                {
                    case TemplateStatus.Favorite:
                        sql.CommandText = String.Format(sql_insert, table_favorites);
                        break;
                    case TemplateStatus.Deleted:
                        sql.CommandText = String.Format(sql_insert, table_main);
                        break;
                    case TemplateStatus.SharedProtected:
                        sql.CommandText = String.Format(sql_insert, table_favorites);
                        break;
                    default:
                        sql.CommandText = String.Format(sql_insert, table_main);
                        break;

                }

                sql.Parameters.Clear();

                sql.Parameters.Add(new SQLiteParameter("@hint", item.ID.ToString()));
                sql.Parameters.Add(new SQLiteParameter("@name", item.Name));
                sql.Parameters.Add(new SQLiteParameter("@content", item.Text));
                sql.Parameters.Add(new SQLiteParameter("@imageindex", item.ShortCutIndex));
                sql.Parameters.Add(new SQLiteParameter("@imageindex2", item.Favorite));
                sql.Parameters.Add(new SQLiteParameter("@shortcut", item.ShortCut));
                sql.Parameters.Add(new SQLiteParameter("@smarttag", item.SmartTag));
                sql.Parameters.Add(new SQLiteParameter("@created", item.Created.ToBinary()));
                sql.Parameters.Add(new SQLiteParameter("@modified", item.Modified.ToBinary()));
                sql.Parameters.Add(new SQLiteParameter("@used", item.Used.ToBinary()));
                sql.Parameters.Add(new SQLiteParameter("@count", item.Count));
                sql.Parameters.Add(new SQLiteParameter("@parentid", item.ParentId));
                sql.Parameters.Add(new SQLiteParameter("@position", item.Position));
                sql.Parameters.Add(new SQLiteParameter("@rtfid", item.RtfId));

                sql.Parameters.Add(new SQLiteParameter("@expanded", item.Expanded));

                sql.ExecuteNonQuery();

                // last_insert_rowid is per connection, so it reports this insert as long as
                // nothing else inserts on the connection in between.
                sql.CommandText = @"select last_insert_rowid()";

                retVal = (long)sql.ExecuteScalar();

                return retVal;
            }
            catch (Exception ex)
            {
            }
            return retVal;
        }

        /// <summary>
        /// Performs the same shift, insert and id lookup as the overload above, on a connection and
        /// transaction of its own. The id is read after Commit; last_insert_rowid keeps its value
        /// on the connection after a commit.
        /// </summary>
        public static long insertRow(RawTemplateItem item, TemplateInfo status)
        {
            lock (lockedObject)
            {
                SQLiteConnection connection = null;
                long retVal = -1;
                try
                {
                    connection = getConnection(status, false);
                    connection.Open();
                    SQLiteCommand sql = new SQLiteCommand(connection);
                    SQLiteTransaction trans = connection.BeginTransaction();
                    sql.Transaction = trans;


                    switch (status.Status)
                    {
                        case TemplateStatus.Favorite:
                            sql.CommandText = String.Format(sql_update_position, table_favorites);
                            break;
                        case TemplateStatus.SharedProtected:
                            sql.CommandText = String.Format(sql_update_position, table_favorites);
                            break;
                        default:
                            sql.CommandText = String.Format(sql_update_position, table_main);
                            break;
                    }



                    sql.Parameters.Add(new SQLiteParameter("@parentid", item.ParentId));
                    sql.Parameters.Add(new SQLiteParameter("@position", item.Position));

                    sql.ExecuteNonQuery();



                    switch (status.Status)
                    {
                        case TemplateStatus.Favorite:
                            sql.CommandText = String.Format(sql_insert, table_favorites);
                            break;
                        case TemplateStatus.Deleted:
                            sql.CommandText = String.Format(sql_insert, table_main);
                            break;
                        case TemplateStatus.SharedProtected:
                            sql.CommandText = String.Format(sql_insert, table_favorites);
                            break;
                        default:
                            sql.CommandText = String.Format(sql_insert, table_main);
                            break;

                    }

                    sql.Parameters.Clear();
                    sql.Parameters.Add(new SQLiteParameter("@hint", item.ID.ToString()));
                    sql.Parameters.Add(new SQLiteParameter("@name", item.Name));
                    sql.Parameters.Add(new SQLiteParameter("@content", item.Text));
                    sql.Parameters.Add(new SQLiteParameter("@imageindex", item.ShortCutIndex));
                    sql.Parameters.Add(new SQLiteParameter("@imageindex2", item.Favorite));
                    sql.Parameters.Add(new SQLiteParameter("@shortcut", item.ShortCut));
                    sql.Parameters.Add(new SQLiteParameter("@smarttag", item.SmartTag));
                    sql.Parameters.Add(new SQLiteParameter("@created", item.Created.ToBinary()));
                    sql.Parameters.Add(new SQLiteParameter("@modified", item.Modified.ToBinary()));
                    sql.Parameters.Add(new SQLiteParameter("@used", item.Used.ToBinary()));
                    sql.Parameters.Add(new SQLiteParameter("@count", item.Count));
                    sql.Parameters.Add(new SQLiteParameter("@parentid", item.ParentId));
                    sql.Parameters.Add(new SQLiteParameter("@position", item.Position));
                    sql.Parameters.Add(new SQLiteParameter("@rtfid", item.RtfId));

                    sql.Parameters.Add(new SQLiteParameter("@expanded", item.Expanded));

                    sql.ExecuteNonQuery();
                    trans.Commit();

                    sql.CommandText = @"select last_insert_rowid()";

                    retVal = (long)sql.ExecuteScalar();

                    return retVal;
                }
                catch (Exception ex)
                {
                }
                finally
                {
                    if (connection != null)
                    {
                        connection.Close();
                        connection = null;
                    }
                }
                return retVal;
            }
        }


        /// <summary>
        /// Copies one item into recycle on a connection the caller has already opened, inside a
        /// transaction of its own, and leaves the connection open. It returns the new recycle row
        /// id, or -1 on failure.
        /// </summary>
        public static long insertRowToRecycle(SQLiteConnection connection, RawTemplateItem item)
        {
            lock (lockedObject)
            {
                long retVal = -1;

                try
                {
                    SQLiteCommand sql = new SQLiteCommand(connection);
                    SQLiteTransaction trans = connection.BeginTransaction();
                    sql.Transaction = trans;

                    sql.CommandText = String.Format(sql_insert, table_recycle);

                    sql.Parameters.Add(new SQLiteParameter("@hint", item.ID.ToString()));
                    sql.Parameters.Add(new SQLiteParameter("@name", item.Name));
                    sql.Parameters.Add(new SQLiteParameter("@content", item.Text));
                    sql.Parameters.Add(new SQLiteParameter("@imageindex", item.ShortCutIndex));
                    sql.Parameters.Add(new SQLiteParameter("@imageindex2", item.Favorite));
                    sql.Parameters.Add(new SQLiteParameter("@shortcut", item.ShortCut));
                    sql.Parameters.Add(new SQLiteParameter("@smarttag", item.SmartTag));
                    sql.Parameters.Add(new SQLiteParameter("@created", item.Created.ToBinary()));
                    sql.Parameters.Add(new SQLiteParameter("@modified", item.Modified.ToBinary()));
                    sql.Parameters.Add(new SQLiteParameter("@used", item.Used.ToBinary()));
                    sql.Parameters.Add(new SQLiteParameter("@count", item.Count));
                    sql.Parameters.Add(new SQLiteParameter("@parentid", item.ParentId));
                    sql.Parameters.Add(new SQLiteParameter("@position", item.Position));
                    sql.Parameters.Add(new SQLiteParameter("@rtfid", item.RtfId));

                    sql.Parameters.Add(new SQLiteParameter("@expanded", item.Expanded));

                    sql.ExecuteNonQuery();
                    trans.Commit();

                    sql.CommandText = @"select last_insert_rowid()";

                    retVal = (long)sql.ExecuteScalar();
                }
                catch (Exception ex)
                {
                }
                finally
                {

                }
                return retVal;
            }
        }

        /// <summary>
        /// Deletes one item in one transaction. A Favorite value of 17 first removes the item's
        /// favorites copy by GUID. With toRecycle, the row is then copied into recycle. Finally the
        /// row is deleted by TreeId from the table chosen by status, and for Active or Shared its
        /// content_rtf row is deleted by RtfId.
        /// </summary>
        public static void deleteRow(RawTemplateItem item, TemplateInfo status, bool toRecycle)
        {
            lock (lockedObject)
            {
                SQLiteConnection connection = null;
                try
                {
                    connection = getConnection(status, false);
                    connection.Open();

                    SQLiteCommand sql = new SQLiteCommand(connection);
                    SQLiteTransaction trans = connection.BeginTransaction();
                    sql.Transaction = trans;

                    // The favorites copy is matched by GUID because its row id in favorites is its
                    // own. The TemplateInfo built here only selects the table; the delete runs on
                    // this command's connection, so it stays in the same file.
                    if (item.Favorite == 17)
                    {
                        if (status.Status.HasFlag(TemplateStatus.Shared))
                        { //Delete from SharedProtected
                            deleteRowByGUID(item, new TemplateInfo(TemplateStatus.SharedProtected, status.FileName), sql);
                        }
                        else
                        { //Delete from normal Favorite
                            deleteRowByGUID(item, new TemplateInfo(TemplateStatus.Favorite, ""), sql);
                        }
                    }

                    // The command is either new or was just cleared by deleteRowByGUID, so this
                    // insert starts from an empty parameter list.
                    if (toRecycle)
                    {
                        sql.CommandText = String.Format(sql_insert, table_recycle);

                        sql.Parameters.Add(new SQLiteParameter("@hint", item.ID.ToString()));
                        sql.Parameters.Add(new SQLiteParameter("@name", item.Name));
                        sql.Parameters.Add(new SQLiteParameter("@content", item.Text));
                        sql.Parameters.Add(new SQLiteParameter("@imageindex", item.ShortCutIndex));
                        sql.Parameters.Add(new SQLiteParameter("@imageindex2", item.Favorite));
                        sql.Parameters.Add(new SQLiteParameter("@shortcut", item.ShortCut));
                        sql.Parameters.Add(new SQLiteParameter("@smarttag", item.SmartTag));
                        sql.Parameters.Add(new SQLiteParameter("@created", item.Created.ToBinary()));
                        sql.Parameters.Add(new SQLiteParameter("@modified", item.Modified.ToBinary()));
                        sql.Parameters.Add(new SQLiteParameter("@used", item.Used.ToBinary()));
                        sql.Parameters.Add(new SQLiteParameter("@count", item.Count));
                        sql.Parameters.Add(new SQLiteParameter("@parentid", item.ParentId));
                        sql.Parameters.Add(new SQLiteParameter("@position", item.Position));
                        sql.Parameters.Add(new SQLiteParameter("@rtfid", item.RtfId));

                        sql.Parameters.Add(new SQLiteParameter("@expanded", item.Expanded));
                        sql.ExecuteNonQuery();
                    }
                    // Deleted status removes the row from recycle. Shared status deletes from tree
                    // in the shared file that this connection opened.
                    switch (status.Status)
                    {
                        case TemplateStatus.Favorite:
                            sql.CommandText = String.Format(sql_delete, table_favorites);
                            break;
                        case TemplateStatus.Deleted:
                            sql.CommandText = String.Format(sql_delete, table_recycle);
                            break;
                        case TemplateStatus.Shared:
                            sql.CommandText = String.Format(sql_delete, table_shared);
                            break;
                        case TemplateStatus.SharedProtected:
                            sql.CommandText = String.Format(sql_delete, table_favorites);
                            break;
                        default:
                            sql.CommandText = String.Format(sql_delete, table_main);
                            break;
                    }

                    sql.Parameters.Clear();
                    sql.Parameters.Add(new SQLiteParameter("@id", item.TreeId.ToString()));

                    sql.ExecuteNonQuery();

                    // Only Active and Shared remove the content_rtf row; every other status leaves
                    // it in place.
                    if (status.Status == TemplateStatus.Active || status.Status == TemplateStatus.Shared)
                    {
                        sql.CommandText = String.Format(sql_delete, table_content_rtf);

                        sql.Parameters.Clear();
                        sql.Parameters.Add(new SQLiteParameter("@id", item.RtfId.ToString()));

                        sql.ExecuteNonQuery();
                    }

                    trans.Commit();
                }
                catch (Exception ex)
                {

                }
                finally
                {
                    if (connection != null)
                    {
                        connection.Close();
                        connection = null;
                    }
                }
            }
        }

        /// <summary>
        /// Runs the same sequence as the public overload on the caller's command and transaction;
        /// deleteBranch calls it once per row. Errors are caught here, so a single failing row does
        /// not stop a branch delete.
        /// </summary>
        private static void deleteRow(RawTemplateItem item, TemplateInfo info, bool toRecycle, SQLiteCommand sql)
        {
            sql.Parameters.Clear();
            try
            {

                if (item.Favorite == 17)
                {
                    if (info.Status.HasFlag(TemplateStatus.Shared))
                    { //Delete from SharedProtected
                        deleteRowByGUID(item, new TemplateInfo(TemplateStatus.SharedProtected, info.FileName), sql);
                    }
                    else
                    { //Delete from normal Favorite
                        deleteRowByGUID(item, new TemplateInfo(TemplateStatus.Favorite, ""), sql);
                    }
                }

                if (toRecycle)
                {
                    sql.CommandText = String.Format(sql_insert, table_recycle);

                    sql.Parameters.Add(new SQLiteParameter("@hint", item.ID.ToString()));
                    sql.Parameters.Add(new SQLiteParameter("@name", item.Name));
                    sql.Parameters.Add(new SQLiteParameter("@content", item.Text));
                    sql.Parameters.Add(new SQLiteParameter("@imageindex", item.ShortCutIndex));
                    sql.Parameters.Add(new SQLiteParameter("@imageindex2", item.Favorite));
                    sql.Parameters.Add(new SQLiteParameter("@shortcut", item.ShortCut));
                    sql.Parameters.Add(new SQLiteParameter("@smarttag", item.SmartTag));
                    sql.Parameters.Add(new SQLiteParameter("@created", item.Created.ToBinary()));
                    sql.Parameters.Add(new SQLiteParameter("@modified", item.Modified.ToBinary()));
                    sql.Parameters.Add(new SQLiteParameter("@used", item.Used.ToBinary()));
                    sql.Parameters.Add(new SQLiteParameter("@count", item.Count));
                    sql.Parameters.Add(new SQLiteParameter("@parentid", item.ParentId));
                    sql.Parameters.Add(new SQLiteParameter("@position", item.Position));
                    sql.Parameters.Add(new SQLiteParameter("@rtfid", item.RtfId));

                    sql.Parameters.Add(new SQLiteParameter("@expanded", item.Expanded));
                    sql.ExecuteNonQuery();
                }
                switch (info.Status)
                {
                    case TemplateStatus.Favorite:
                        sql.CommandText = String.Format(sql_delete, table_favorites);
                        break;
                    case TemplateStatus.Shared:
                        sql.CommandText = String.Format(sql_delete, table_shared);
                        break;
                    case TemplateStatus.SharedProtected:
                        sql.CommandText = String.Format(sql_delete, table_favorites);
                        break;
                    default:
                        sql.CommandText = String.Format(sql_delete, table_main);
                        break;
                }

                sql.Parameters.Clear();
                sql.Parameters.Add(new SQLiteParameter("@id", item.TreeId.ToString()));

                sql.ExecuteNonQuery();

                if (info.Status == TemplateStatus.Active || info.Status == TemplateStatus.Shared)
                {
                    sql.CommandText = String.Format(sql_delete, table_content_rtf);

                    sql.Parameters.Clear();
                    sql.Parameters.Add(new SQLiteParameter("@id", item.RtfId.ToString()));

                    sql.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {

            }
            finally
            {
            }
        }
        /// <summary>
        /// Removes every row in the chosen table whose hint equals the item's GUID, so duplicate
        /// copies go as well. Only status picks the table; the statement runs on the command's
        /// existing connection.
        /// </summary>
        private static void deleteRowByGUID(RawTemplateItem item, TemplateInfo status, SQLiteCommand sql)
        {
            try
            {
                switch (status.Status)
                {
                    case TemplateStatus.Favorite:
                        sql.CommandText = String.Format(sql_delete_by_guid, table_favorites);
                        break;
                    case TemplateStatus.Shared:
                        sql.CommandText = String.Format(sql_delete_by_guid, table_shared);
                        break;
                    case TemplateStatus.SharedProtected:
                        sql.CommandText = String.Format(sql_delete_by_guid, table_favorites);
                        break;
                    default:
                        sql.CommandText = String.Format(sql_delete_by_guid, table_main);
                        break;
                }

                sql.Parameters.Clear();
                sql.Parameters.Add(new SQLiteParameter("@hint", item.ID.ToString()));

                sql.ExecuteNonQuery();
            }
            catch (Exception ex)
            {

            }
            finally
            {
            }
        }

        /// <summary>
        /// Rewrites every column of each item in one transaction, matching rows by TreeId, and
        /// keeps the positions already stored on the items.
        /// </summary>
        public static void updateRows(List<RawTemplateItem> itemList, TemplateInfo status)
        {
            lock (lockedObject)
            {
                SQLiteConnection connection = null;
                try
                {
                    connection = getConnection(status, false);
                    connection.Open();
                    SQLiteCommand sql = new SQLiteCommand(connection);
                    SQLiteTransaction trans = connection.BeginTransaction();
                    sql.Transaction = trans;

                    switch (status.Status)
                    {
                        case TemplateStatus.Favorite:
                            sql.CommandText = String.Format(sql_update, table_favorites);
                            break;
                        case TemplateStatus.SharedProtected:
                            sql.CommandText = String.Format(sql_update, table_favorites);
                            break;
                        default:
                            sql.CommandText = String.Format(sql_update, table_main);
                            break;
                    }

                    foreach (RawTemplateItem item in itemList)
                    {
                        sql.Parameters.Add(new SQLiteParameter("@id", item.TreeId.ToString()));
                        sql.Parameters.Add(new SQLiteParameter("@hint", item.ID.ToString()));
                        sql.Parameters.Add(new SQLiteParameter("@name", item.Name));
                        sql.Parameters.Add(new SQLiteParameter("@content", item.Text));
                        sql.Parameters.Add(new SQLiteParameter("@imageindex", item.ShortCutIndex));
                        sql.Parameters.Add(new SQLiteParameter("@imageindex2", item.Favorite));
                        sql.Parameters.Add(new SQLiteParameter("@shortcut", item.ShortCut));
                        sql.Parameters.Add(new SQLiteParameter("@smarttag", item.SmartTag));
                        sql.Parameters.Add(new SQLiteParameter("@created", item.Created.ToBinary()));
                        sql.Parameters.Add(new SQLiteParameter("@modified", item.Modified.ToBinary()));
                        sql.Parameters.Add(new SQLiteParameter("@used", item.Used.ToBinary()));
                        sql.Parameters.Add(new SQLiteParameter("@count", item.Count));
                        sql.Parameters.Add(new SQLiteParameter("@parentid", item.ParentId));
                        sql.Parameters.Add(new SQLiteParameter("@position", item.Position));
                        sql.Parameters.Add(new SQLiteParameter("@rtfid", item.RtfId));

                        sql.Parameters.Add(new SQLiteParameter("@expanded", item.Expanded));
                        sql.ExecuteNonQuery();
                    }
                    trans.Commit();
                }
                catch (Exception ex)
                {
                }
                finally
                {
                    if (connection != null)
                    {
                        connection.Close();
                        connection = null;
                    }
                }
            }
        }

        /// <summary>
        /// Update a group of items.
        /// </summary>
        /// <param name="itemList">The list.</param>
        /// <param name="info">The status.</param>
        public static void updateRows(Templates itemList, TemplateInfo info)
        {
            lock (lockedObject)
            {
                SQLiteConnection connection = null;
                try
                {
                    connection = getConnection(info, false);
                    connection.Open();
                    SQLiteCommand sql = new SQLiteCommand(connection);
                    SQLiteTransaction trans = connection.BeginTransaction();
                    sql.Transaction = trans;

                    switch (info.Status)
                    {
                        case TemplateStatus.Favorite:
                            sql.CommandText = String.Format(sql_update, table_favorites);
                            break;
                        case TemplateStatus.SharedProtected:
                            sql.CommandText = String.Format(sql_update, table_favorites);
                            break;
                        default:
                            sql.CommandText = String.Format(sql_update, table_main);
                            break;
                    }

                    RawTemplateItem item;
                    // Position comes from list order, not from the items: the first item gets 0,
                    // the next 1, and so on. Example: an item moved to third place in the list is
                    // saved with position 2. Unlike reindexRows, this method leaves the items' own
                    // Position unchanged.
                    int position = 0;

                    foreach (object n in itemList)
                    {
                        // A RawTemplateItem is built from every element, folders and templates
                        // alike, so the whole list is saved in one pass.
                        item = new RawTemplateItem(n);
                        sql.Parameters.Add(new SQLiteParameter("@id", item.TreeId.ToString()));
                        sql.Parameters.Add(new SQLiteParameter("@hint", item.ID.ToString()));
                        sql.Parameters.Add(new SQLiteParameter("@name", item.Name));
                        sql.Parameters.Add(new SQLiteParameter("@content", item.Text));
                        sql.Parameters.Add(new SQLiteParameter("@imageindex", item.ShortCutIndex));
                        sql.Parameters.Add(new SQLiteParameter("@imageindex2", item.Favorite));
                        sql.Parameters.Add(new SQLiteParameter("@shortcut", item.ShortCut));
                        sql.Parameters.Add(new SQLiteParameter("@smarttag", item.SmartTag));
                        sql.Parameters.Add(new SQLiteParameter("@created", item.Created.ToBinary()));
                        sql.Parameters.Add(new SQLiteParameter("@modified", item.Modified.ToBinary()));
                        sql.Parameters.Add(new SQLiteParameter("@used", item.Used.ToBinary()));
                        sql.Parameters.Add(new SQLiteParameter("@count", item.Count));
                        sql.Parameters.Add(new SQLiteParameter("@parentid", item.ParentId));
                        sql.Parameters.Add(new SQLiteParameter("@position", position));
                        sql.Parameters.Add(new SQLiteParameter("@rtfid", item.RtfId));

                        sql.Parameters.Add(new SQLiteParameter("@expanded", item.Expanded));
                        position++;
                        sql.ExecuteNonQuery();
                    }
                    trans.Commit();
                }
                catch (Exception ex)
                {
                }
                finally
                {
                    if (connection != null)
                    {
                        connection.Close();
                        connection = null;
                    }
                }
            }
        }

        /// <summary>
        /// Runs on a worker thread. reindexRows takes the lock itself, so it waits for any database
        /// work already running on other threads.
        /// </summary>
        private static void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            TemplatesObj obj = (TemplatesObj)e.Argument;
            reindexRows(obj.itemList, obj.info);
        }

        /// <summary>
        /// Starts reindexRows on the shared worker and returns at once.
        /// BackgroundWorker.RunWorkerAsync throws InvalidOperationException if the worker is still
        /// busy with an earlier run.
        /// </summary>
        public static void reindexRowsBk(Templates itemList, TemplateInfo info)
        {
            _bw.DoWork += new DoWorkEventHandler(bw_DoWork);
            _bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_bw_RunWorkerCompleted);


            TemplatesObj obj;
            obj.itemList = itemList;
            obj.info = info;
            _bw.RunWorkerAsync(obj);
        }

        /// <summary>
        /// Removes the DoWork handler that reindexRowsBk added, so the next call again has a single
        /// DoWork handler.
        /// </summary>
        private static void _bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            _bw.DoWork -= new DoWorkEventHandler(bw_DoWork);
        }

        /// <summary>
        /// Writes position = list index for each item and touches no other column; each item's
        /// Position takes the same value, so a later save of the item keeps it. A null list is
        /// ignored.
        /// </summary>
        public static void reindexRows(Templates itemList, TemplateInfo info)
        {
            if (itemList == null)
            {
                return;
            }

            lock (lockedObject)
            {
                SQLiteConnection connection = null;
                try
                {
                    connection = getConnection(info, false);
                    connection.Open();
                    SQLiteCommand sql = new SQLiteCommand(connection);
                    SQLiteTransaction trans = connection.BeginTransaction();
                    sql.Transaction = trans;

                    // Favorite and SharedProtected reindex favorites; every other status reindexes
                    // tree. Example: a list A, B, C gets positions 0, 1 and 2.
                    switch (info.Status)
                    {
                        case TemplateStatus.Favorite:
                            sql.CommandText = String.Format(sql_update_reindex, table_favorites);
                            break;
                        case TemplateStatus.SharedProtected:
                            sql.CommandText = String.Format(sql_update_reindex, table_favorites);
                            break;
                        default:
                            sql.CommandText = String.Format(sql_update_reindex, table_main);
                            break;
                    }

                    RawTemplateItem item;
                    int position = 0;

                    foreach (object n in itemList)
                    {
                        item = new RawTemplateItem(n);
                        sql.Parameters.Add(new SQLiteParameter("@id", item.TreeId.ToString()));
                        sql.Parameters.Add(new SQLiteParameter("@position", position));
                        ((BaseTemplateItem)n).Position = position;
                        position++;
                        sql.ExecuteNonQuery();
                    }
                    trans.Commit();
                }
                catch (Exception ex)
                {
                }
                finally
                {
                    if (connection != null)
                    {
                        connection.Close();
                        connection = null;
                    }
                }
            }
        }
        /// <summary>
        /// Updates the row.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="info">The status.</param>
        public static void updateRow(RawTemplateItem item, TemplateInfo info)
        {
            // Writes every column of one row, matched by TreeId, in its own transaction. A TreeId
            // that matches no row changes nothing.
            lock (lockedObject)
            {
                SQLiteConnection connection = null;
                try
                {
                    connection = getConnection(info, false);
                    connection.Open();
                    SQLiteCommand sql = new SQLiteCommand(connection);
                    SQLiteTransaction trans = connection.BeginTransaction();
                    sql.Transaction = trans;

                    switch (info.Status)
                    {
                        case TemplateStatus.Favorite:
                            sql.CommandText = String.Format(sql_update, table_favorites);
                            break;
                        case TemplateStatus.SharedProtected:
                            sql.CommandText = String.Format(sql_update, table_favorites);
                            break;
                        default:
                            sql.CommandText = String.Format(sql_update, table_main);
                            break;
                    }

                    sql.Parameters.Add(new SQLiteParameter("@id", item.TreeId.ToString()));
                    sql.Parameters.Add(new SQLiteParameter("@hint", item.ID.ToString()));
                    sql.Parameters.Add(new SQLiteParameter("@name", item.Name));
                    sql.Parameters.Add(new SQLiteParameter("@content", item.Text));
                    sql.Parameters.Add(new SQLiteParameter("@imageindex", item.ShortCutIndex));
                    sql.Parameters.Add(new SQLiteParameter("@imageindex2", item.Favorite));
                    sql.Parameters.Add(new SQLiteParameter("@shortcut", item.ShortCut));
                    sql.Parameters.Add(new SQLiteParameter("@smarttag", item.SmartTag));
                    sql.Parameters.Add(new SQLiteParameter("@created", item.Created.ToBinary()));
                    sql.Parameters.Add(new SQLiteParameter("@modified", item.Modified.ToBinary()));
                    sql.Parameters.Add(new SQLiteParameter("@used", item.Used.ToBinary()));
                    sql.Parameters.Add(new SQLiteParameter("@count", item.Count));
                    sql.Parameters.Add(new SQLiteParameter("@parentid", item.ParentId));
                    sql.Parameters.Add(new SQLiteParameter("@position", item.Position));
                    sql.Parameters.Add(new SQLiteParameter("@rtfid", item.RtfId));

                    sql.Parameters.Add(new SQLiteParameter("@expanded", item.Expanded));

                    sql.ExecuteNonQuery();
                    trans.Commit();

                }
                catch (Exception ex)
                {
                }
                finally
                {
                    if (connection != null)
                    {
                        connection.Close();
                        connection = null;
                    }
                }
            }
        }

        #region "RTF Template"
        /// <summary>
        /// Reads column 0 of the current row in 2 KB chunks until GetBytes returns 0. Example: a
        /// 5000-byte blob is read as 2048, 2048 and 904 bytes.
        /// </summary>
        private static byte[] GetBytes(SQLiteDataReader reader)
        {
            const int CHUNK_SIZE = 2 * 1024;
            byte[] buffer = new byte[CHUNK_SIZE];
            long bytesRead;
            long fieldOffset = 0;
            using (MemoryStream stream = new MemoryStream())
            {
                while ((bytesRead = reader.GetBytes(0, fieldOffset, buffer, 0, buffer.Length)) > 0)
                {
                    stream.Write(buffer, 0, (int)bytesRead);
                    fieldOffset += bytesRead;
                }
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Returns the rtf column of content_rtf row Id as a string, read on a read-only
        /// connection. It returns an empty string when no row matches or the read fails. updateRtf
        /// and the insertRtf overloads write that column from a string parameter.
        /// </summary>
        public static string getRtfTemplate(long Id, TemplateInfo info)
        {
            lock (lockedObject)
            {
                SQLiteConnection connection = null;
                string res = string.Empty;
                try
                {

                    connection = getConnection(info, true);
                    connection.Open();

                    // The object initializer sets the query text and binds @id to the requested
                    // row in a single expression.
                    SQLiteCommand command = new SQLiteCommand(connection)
                    {
                        CommandText = sql_select_rtf,
                        Parameters = 
                         {  
                             new SQLiteParameter("@id", Id)
                         }
                    };
                    SQLiteDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        res = reader.GetString(0);
                    }
                    reader.Close();
                    reader = null;

                }
                catch (Exception ex)
                {

                }
                finally
                {
                    if (connection != null)
                    {
                        connection.Close();
                        connection = null;
                    }
                }
                return res;
            }
        }

        /// <summary>
        /// Replaces the text of an existing content_rtf row in its own transaction. An id with no
        /// matching row changes nothing; no row is inserted.
        /// </summary>
        public static void updateRtf(long id, string rtf, TemplateInfo info)
        {
            lock (lockedObject)
            {
                SQLiteConnection connection = null;
                try
                {
                    connection = getConnection(info, false);
                    connection.Open();

                    SQLiteCommand sql = new SQLiteCommand(connection);
                    SQLiteTransaction trans = connection.BeginTransaction();
                    sql.Transaction = trans;

                    sql.CommandText = sql_update_rtf;
                    sql.Parameters.Add(new SQLiteParameter("@id", id));
                    sql.Parameters.Add(new SQLiteParameter("@rtf", rtf));

                    sql.ExecuteNonQuery();

                    trans.Commit();
                    return;
                }
                catch (Exception ex)
                {

                }
                finally
                {
                    if (connection != null)
                    {
                        connection.Close();
                        connection = null;
                    }
                }
            }
        }

        /// <summary>
        /// Adds one content_rtf row on the caller's command and returns its id, or -1 on failure.
        /// insertBranch stores the result in the template's RtfId before writing the template row.
        /// </summary>
        public static long insertRtf(string rtf, TemplateInfo status, SQLiteCommand sql)
        {
            long retVal = -1;
            try
            {
                sql.CommandText = sql_insert_rtf;
                sql.Parameters.Clear();
                sql.Parameters.Add(new SQLiteParameter("@rtf", rtf));
                sql.ExecuteNonQuery();

                sql.CommandText = @"select last_insert_rowid()";

                retVal = (long)sql.ExecuteScalar();


            }
            catch (Exception ex)
            {

            }
            finally
            {
            }
            return retVal;
        }
        /// <summary>
        /// Same insert as the overload above, with its own connection and transaction. The id is
        /// read after the commit, which last_insert_rowid allows.
        /// </summary>
        public static long insertRtf(string rtf, TemplateInfo status)
        {
            lock (lockedObject)
            {
                SQLiteConnection connection = null;
                long retVal = -1;
                try
                {
                    connection = getConnection(status, false);
                    connection.Open();
                    SQLiteCommand sql = new SQLiteCommand(connection);
                    SQLiteTransaction trans = connection.BeginTransaction();
                    sql.Transaction = trans;

                    sql.CommandText = sql_insert_rtf;
                    sql.Parameters.Add(new SQLiteParameter("@rtf", rtf));
                    sql.ExecuteNonQuery();
                    trans.Commit();

                    sql.CommandText = @"select last_insert_rowid()";

                    retVal = (long)sql.ExecuteScalar();

                }
                catch (Exception ex)
                {

                }
                finally
                {
                    if (connection != null)
                    {
                        connection.Close();
                        connection = null;
                    }
                }
                return retVal;
            }
        }


        /// <summary>
        /// Stores each item's non-empty _rtfText as a new content_rtf row and writes the new id
        /// into that item's RtfId, all in one transaction. Items with empty text keep their
        /// existing RtfId.
        /// </summary>
        public static long insertRtf(List<RawTemplateItem> itemList, TemplateInfo status)
        {
            lock (lockedObject)
            {
                SQLiteConnection connection = null;
                long retVal = -1;
                try
                {
                    connection = getConnection(status, false);
                    connection.Open();
                    SQLiteCommand sql = new SQLiteCommand(connection);
                    SQLiteTransaction trans = connection.BeginTransaction();
                    sql.Transaction = trans;

                    sql.CommandText = sql_insert_rtf;
                    foreach (RawTemplateItem item in itemList)
                    {
                        if (item._rtfText != "")
                        {
                            sql.CommandText = sql_insert_rtf;
                            sql.Parameters.Add(new SQLiteParameter("@rtf", item._rtfText));
                            sql.ExecuteNonQuery();
                            sql.CommandText = @"select last_insert_rowid()";

                            item.RtfId = (long)sql.ExecuteScalar();
                        }
                    }
                    trans.Commit();
                }
                catch (Exception ex)
                {

                }
                finally
                {
                    if (connection != null)
                    {
                        connection.Close();
                        connection = null;
                    }
                }
                return retVal;
            }
        }

        /// <summary>
        /// Looks up rtfid by GUID in tree only. It returns -1 when no row matches, and the value
        /// from the last row read when several match.
        /// </summary>
        internal static long getRtfId(string hint, TemplateInfo status)
        {
            lock (lockedObject)
            {
                SQLiteConnection connection = null;
                long rtfid = -1;
                try
                {

                    connection = getConnection(status, true);
                    connection.Open();
                    SQLiteCommand command = new SQLiteCommand(sql_get_rtfid)
                    {
                        Connection = connection,
                        Parameters = 
                         {  
                             new SQLiteParameter("@hint", hint)
                         }
                    };
                    SQLiteDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        rtfid = Convert.ToInt32(reader["rtfid"]);
                    }
                    reader.Close();
                    reader = null;

                }
                catch (Exception ex)
                {

                }
                finally
                {
                    if (connection != null)
                    {
                        connection.Close();
                        connection = null;
                    }
                }
                return rtfid;
            }
        }
        #endregion

        /// <summary>
        /// Resets count on every row of the main database's tree table and returns how many rows
        /// were updated, or 0 on failure.
        /// </summary>
        public static long clearRecent()
        {
            lock (lockedObject)
            {
                int res = 0;

                SQLiteConnection connection = null;

                try
                {
                    connection = getConnection(new TemplateInfo(TemplateStatus.Active, ""), false);
                    connection.Open();

                    SQLiteCommand command = new SQLiteCommand(sql_clear_recent_stat, connection);
                    res = command.ExecuteNonQuery();

                }
                catch (Exception ex)
                {

                }
                finally
                {
                    if (connection != null)
                    {
                        connection.Close();
                        connection = null;
                    }
                }

                return res;
            }
        }

    }



}
