/*
 * Holds one level of a template tree as an ordered list of TemplateItem and FolderItem entries,
 * where each FolderItem carries its own nested Templates in Items. SaveTreeToSql walks the tree
 * depth-first into flat RawTemplateItem rows with TreeId, ParentId and Position numbers and passes
 * them to SQLiteAccessor. LoadTreeFromSql rebuilds the tree from such rows by matching each
 * ParentId to a TreeId, holding back folders whose parent has not yet been placed; LoadFromSql has
 * SQLiteAccessor build the tree instead. LoadFromXML fills the tree from an XML file. The search,
 * lookup, delete and insert methods all recurse through nested Items the same way, and SortBy
 * reorders one level only.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Data.SQLite;
using System.Reflection;

namespace olTemplatePhrases
{
    /// <summary>
    /// "Template" is collection of TemplateItems, that can be
    /// assembled in a tree
    /// </summary>
    public class Templates : ArrayList
    {
        /// <summary>
        /// Folder that owns this collection, or null for the top level; AddChildFolder and
        /// getListWithIds take the parent's TreeId from it.
        /// </summary>
        private FolderItem _parent;
        /// <summary>
        /// Set by addFolderSmart and addTemplateSmart before adding to a folder's Items, so that
        /// AddChildFolder links new folders to that folder's TreeId.
        /// </summary>
        internal FolderItem Parent
        {
            get { return _parent; }
            set { _parent = value; }
        }
        /// <summary>
        /// Storage context of the tree; SaveTreeToSql and LoadTreeFromSql overwrite it, and the
        /// Favorite branch of SaveTreeToSql reads its previous value.
        /// </summary>
        internal TemplateInfo _info = new TemplateInfo(TemplateStatus.Active,string.Empty);
        /// <summary>
        /// Path used by LoadFromXML; only filled there when still empty, so a name given to the
        /// constructor wins over the method's argument.
        /// </summary>
        internal string _FileName = string.Empty;
        internal Templates()
            : base()
        { }
        /// <summary>
        /// Creates a folder's child list, already tied to that folder.
        /// </summary>
        internal Templates(FolderItem parent)
            : base()
        {
            _parent = parent;
        }
        /// <summary>
        /// Creates a top-level list bound to an XML file for LoadFromXML.
        /// </summary>
        internal Templates(string FileName)
            : base()
        {
            _FileName = FileName;
        }

        /// <summary>
        /// Running counter for TreeIds in scanBranch; it is shared across the whole recursion
        /// because the nested calls run on this instance, and nothing shown resets it, so a second
        /// save on the same instance continues from the last number.
        /// </summary>
        private int id;
        /// <summary>
        /// Folders whose parent folder was not in the tree yet when addFolderSmart ran;
        /// LoadTreeFromSql drains it in further passes.
        /// </summary>
        private List<RawTemplateItem> temp = new List<RawTemplateItem>();

        /// <summary>
        /// Sets each entry's Position to its current index in this level, so that a later
        /// comparerPosition sort or save keeps the new order; nested levels are left untouched.
        /// </summary>
        private void reindex()
        {
            //reindexing after moving
            for (int i = 0; i < this.Count; i++)
            {
                // Every entry is either a FolderItem or a TemplateItem, so the else branch casts
                // without a check.
                if (this[i] is FolderItem)
                {
                    (this[i] as FolderItem).Position = i;
                }
                else
                {
                    (this[i] as TemplateItem).Position = i;
                }
            }
        }
        /// <summary>
        /// Flattens a branch depth-first: each entry gets the next id, and a folder's children are
        /// scanned right after it with the folder's id as their ParentId. Example with id starting
        /// at 0 and a top list [T, F[U], V]: T gets 1, F gets 2, U gets 3 with ParentId 2, V gets
        /// 4; Position is the index within its own level, so U has Position 0 and V has 3.
        /// </summary>
        private void scanBranch(Templates items, long parentId, List<RawTemplateItem> list, bool generateIds)
        {
            FolderItem fld = null;
            RawTemplateItem temp = null;
            for (int i = 0; i < items.Count; i++)
            {
                // Incremented before the type test, so folders and templates share one numbering
                // sequence.
                id++;
                if (items[i] is TemplateItem)
                {
                    temp = new RawTemplateItem(items[i]);
                    if (generateIds)
                    {
                        temp.TreeId = id;
                        temp.ParentId = parentId;
                        temp.Position = i;
                    }
                    list.Add(temp);
                }
                else
                {
                    fld = items[i] as FolderItem;
                    temp = new RawTemplateItem(items[i]);
                    if (generateIds)
                    {
                        temp.TreeId = id;
                        temp.ParentId = parentId;
                        temp.Position = i;
                    }
                    list.Add(temp);
                    // Recursion happens after the folder row is added, so a parent row always
                    // precedes its children in the list.
                    scanBranch(fld.Items, id, list, generateIds);
                }
            }
        }
        /// <summary>
        /// The list starts from this level; when the level belongs to a folder, its top entries
        /// point at that folder's TreeId, except on Export, where they become top-level rows with
        /// ParentId -1.
        /// </summary>
        private List<RawTemplateItem> getListWithIds(TemplateInfo status)
        {
            List<RawTemplateItem> lst = new List<RawTemplateItem>();
            long parentId = -1;
            if (this.Parent != null && status.Status!= TemplateStatus.Export)
            {
                parentId = Parent.TreeId;
            }
            // Ids are always generated here; the flag in scanBranch only matters to other callers.
            scanBranch(this, parentId, lst,true);
            return lst;
        }
        /// <summary>
        /// - scans all tree and prepares list to insert in db
        /// </summary>
        /// <param name="status"></param>
        public void SaveTreeToSql(TemplateInfo status)
        {
            // Rows are built before the database is created, so TreeIds and ParentIds come from
            // the in-memory tree, not from stored values.
            List<RawTemplateItem> lst = getListWithIds(status);
            //prepare database - create folders if not exists
            //and set directory in dropituptempl file
            SQLiteAccessor.CreateDatabase(status);
            //save RTF files to disk and set up id
            byte[] fileContent;
            // Each row gets its RTF data and storage context before any rows are written, because
            // insertRtf and insertRows receive the whole list at once.
            foreach (var item in lst)
            {
                //all copies will have a new Guid
                if (status.Status == TemplateStatus.Export)
                {
                    // Export copies get a fresh Guid, so they never collide with the rows they
                    // were taken from.
                    item.ID = Guid.NewGuid();
                }

                if (status.Status == TemplateStatus.Favorite)
                {
                    // Favorite rows do not store RTF text; they only look up the existing RTF id
                    // by Guid, using the info held before this save, because _info is replaced
                    // only after the loop.
                    item.RtfId = SQLiteAccessor.getRtfId(item.ID.ToString(),_info);
                }
                else
                {

                    // The RTF body is read from a file named after the row's Guid with an .rtf
                    // extension under Consts.TemplatesRTFPath; if the file is absent, RtfText
                    // keeps whatever the row already had.
                    if (File.Exists(Consts.TemplatesRTFPath + item.ID + ".rtf"))
                    {
                        FileStream fileStream = new FileStream(Consts.TemplatesRTFPath + item.ID + ".rtf", FileMode.Open);
                        int length = Convert.ToInt32(fileStream.Length);
                        fileContent = new byte[length];
                        fileStream.Read(fileContent, 0, length);
                        // The file's bytes are decoded as UTF-8 text.
                        item.RtfText = System.Text.Encoding.UTF8.GetString(fileContent);
                        fileStream.Close();
                    }
                    if (item.RtfId != -1)
                    {
                        item.RtfText = item.RtfText;
                    }
                }
                // Every row carries the save's context, which the accessor calls then use.
                item.info = status;
            }
            // From here on this tree is considered to belong to the target given in status.
            _info = status;
            //file templ-<dt now>.RTF will be unnecessary after that
            if (status.Status != TemplateStatus.Favorite)
            {
                // RTF bodies are written first for every mode except Favorite, which only
                // references existing RTF ids.
                SQLiteAccessor.insertRtf(lst,status);
            }

            // Tree rows are written last, once each row has its RtfId and RtfText set.
            SQLiteAccessor.insertRows(lst, status);
        }

        /// <summary>
        /// - loads folders list from db
        /// - loads RTF files from db
        /// - loads the primary fields for template
        /// - loads all templates from db
        /// </summary>
        /// <param name="status">
        /// always contains path to TG
        /// for  is empty</param>
        /// <param name="clear"></param>
        public void LoadTreeFromSql(TemplateInfo status, bool clear = true)
        {
            // The connection is opened here and passed through cmd to getFolders and getTemplates;
            // the finally block closes it even if loading throws.
            SQLiteConnection connection = null;
            try
            {
                connection = SQLiteAccessor.getConnection(status, true);
                connection.Open();

                SQLiteCommand cmd = new SQLiteCommand(connection);

                //load list of folders
                List<RawTemplateItem> folders = SQLiteAccessor.getFolders(status, cmd);
                // With clear false the loaded rows are merged into the entries already present.
                if (clear)
                {
                    this.Clear();
                }
                // Set before the rebuild so that rows are created with the new context.
                this._info = status;

                //beginning of recursion
                loadFoldersFromRaw(ref folders, status);

                //max nesting 50 folders deep
                for (int i=0; temp.Count > 0 &&  i < 50; i++)
                {
                    // Each pass retries folders whose parent was missing; a folder is placed once
                    // its parent exists. Example: if child B is read before its parent A, the
                    // first pass places A and defers B, and the second pass finds A and places B.
                    // After 50 passes, folders still waiting stay in temp and are not added.
                    loadFoldersFromRaw(ref temp, status);
                }
                // The folder rows have all been moved into the tree or into temp by now, so the
                // same variable is reused for template rows.
                folders.Clear();
                //reading list of templates
                folders = SQLiteAccessor.getTemplates(status, cmd);
                foreach (RawTemplateItem child in folders)
                {
                    child.info = status;
                    // Templates are added only after every folder is in place, so
                    // getFolderByTreeId can find their parents.
                    addTemplateSmart(child);
                }

            }
            finally
            {
                //close the connection when done
                if (connection != null)
                {
                    // Closed here rather than in the try block so that a failed read does not
                    // leave the connection open.
                    connection.Close();
                    connection = null;
                }
            }

        }

        /// <summary>
        /// Unlike LoadTreeFromSql, the tree is built by SQLiteAccessor.GetTemplatesTree starting
        /// from root id -1, after fixEmptyParent has repaired the stored rows through a separate
        /// connection.
        /// </summary>
        public void LoadFromSql(TemplateInfo status, bool clear = true)
        {

            fixEmptyParent(status);

            SQLiteConnection connection = null;
            try
            {
                // Opened with the second argument true, while fixEmptyParent opens its own
                // connection with false.
                connection = SQLiteAccessor.getConnection(status, true);
                connection.Open();
                SQLiteCommand cmd = new SQLiteCommand(connection);
                if (clear)
                {
                    this.Clear();
                }
                // The returned entries are appended as they come, so with clear false they follow
                // the existing ones.
                this.AddRange(SQLiteAccessor.GetTemplatesTree(status, cmd, -1));
            }
            finally
            {
                //close the connection when done
                if (connection != null)
                {
                    connection.Close();
                    connection = null;
                }
            }

        }

        /// <summary>
        /// search for empty parent_id of rows and fix it
        /// remove nesting limitation
        /// </summary>
        /// <param name="status"></param>
        private void fixEmptyParent(TemplateInfo status)
        {
            // Uses its own connection, which is closed before LoadFromSql opens the one it reads
            // with.
            SQLiteConnection connection = null;
            try
            {
                connection = SQLiteAccessor.getConnection(status,false);
                connection.Open();
                SQLiteCommand cmd = new SQLiteCommand(connection);
                // All repair work on the rows is done by fixDatabase through this command.
                SQLiteAccessor.fixDatabase(status, cmd);
            }
            finally
            {
                //close the connection when done
                if (connection != null)
                {
                    connection.Close();
                    connection = null;
                }
            }
        }

        /// <summary>
        /// Iterates over a snapshot because each folder is removed from aList inside the loop;
        /// addFolderSmart may put a folder back into temp when aList is temp itself.
        /// </summary>
        private void loadFoldersFromRaw(ref List<RawTemplateItem> aList, TemplateInfo status)
        {
            foreach (RawTemplateItem folder in aList.ToArray())
            {
                folder.info = status;
                addFolderSmart(folder);
                // Remove drops the first occurrence of this same object; if addFolderSmart just
                // re-added it to the end of temp, that copy stays for the next pass.
                aList.Remove(folder);
            }
        }
        /// <summary>
        /// Returns false when the folder was deferred to temp instead of placed; callers shown here
        /// ignore the result.
        /// </summary>
        private bool addFolderSmart(RawTemplateItem item)
        {

            bool res = true;

            // The folder is built with its stored Position, so AddChildFolder inserts it at that
            // index, clamped to the current count.
            FolderItem fld = new FolderItem(item.ID, item.Name, item.Expanded, item.ParentId, item.TreeId, item.Position, item.info);
            // ParentId -1 marks a top-level folder.
            if (item.ParentId == -1)
            {
                this.AddChildFolder(fld);
            }
            else
            {

                // Searches the whole tree from this level downward, not just direct children.
                FolderItem parent = getFolderByTreeId(item.ParentId);

                if (parent != null)
                {
                    // Linking the child list to its folder makes AddChildFolder set the new
                    // folder's ParentId and info from the parent.
                    parent.Items.Parent = parent;
                    parent.Items.AddChildFolder(fld);
                }
                else
                {
                    //parent wasn't added yet
                    temp.Add(item);
                    // The caller's pass over temp will retry this folder.
                    res = false;
                }
            }
            return res;
        }

        /// <summary>
        /// Like addFolderSmart, but a template whose parent folder cannot be found goes to the top
        /// level instead of waiting, so no template row is dropped.
        /// </summary>
        private void addTemplateSmart(RawTemplateItem item)
        {
            TemplateItem template = new TemplateItem(item.ID, item.Name, item.Text, item.SmartTag, item.ShortCut,
                    item.Created, item.Used, item.Modified, item.ShortCutIndex, item.Favorite, item.Count, item.RtfId, item.TreeId, item.ParentId, item.Position, item.info);
            // Top-level templates are inserted at their stored Position, clamped to the list
            // length.
            if (item.ParentId == -1)
            {
                this.AddChildTemplate(template);
                return;
            }
            // Example: a template with ParentId 7 lands in the Items of the folder whose TreeId is
            // 7, wherever it is nested.
            FolderItem parent = getFolderByTreeId(item.ParentId);
            if (parent != null)
            {
                parent.Items.Parent = parent;
                parent.Items.AddChildTemplate(template);
            }
            else
            {
                //undefined parent
                this.AddChildTemplate(template);
            }
        }

        /// <summary>
        /// Depth-first search: a folder's own TreeId is checked before descending into its Items,
        /// and the first match ends the search. A treeId of -1 stops at the first folder met and
        /// returns null, so -1 never matches a folder.
        /// </summary>
        private FolderItem getFolderByTreeId(long treeId)
        {
            //search recursively for folder with a necessary TreeId
            FolderItem itemRes = null;
            FolderItem fldChild = null;
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i] is FolderItem)
                {
                    fldChild = this[i] as FolderItem;
                    if (treeId == -1)
                    {
                        break;
                    }
                    if (treeId == fldChild.TreeId)
                    {
                        itemRes = fldChild;
                        break;
                    }
                    //look for in a nested folder
                    itemRes = fldChild.Items.getFolderByTreeId(treeId);
                    // A match from a nested level ends the scan of this level too.
                    if (itemRes != null) break;
                }
            }
            return itemRes;
        }
        /// <summary>
        /// Returns at most one entry because the loop breaks after the first match; for -1 it
        /// returns an empty list. Entries in temp are cast to FolderItem to read ParentId.
        /// </summary>
        private Templates getTempItemsByParentId(long parentId)
        {
            Templates lst = new Templates();
            foreach (object item in temp)
            {
                if (parentId == -1)
                {
                    break;
                }
                else if (parentId == (item as FolderItem).ParentId)
                {
                    lst.Add(item);
                    break;
                }
            }
            return lst;
        }
        /// <summary>
        /// searches for templates with a requirement
        /// returns templates in order:
        ///  - templates with exactly the same name
        ///  - templates starting with a searching text
        ///  - templates containing the searching text (in other place)
        /// </summary>
        /// <param name="searchStr"></param>
        /// <returns></returns>
        internal Templates SearchText(string searchStr, bool searchInBody)
        {
            // A fresh list, so the results never belong to a folder and have no Parent.
            Templates res = new Templates();

            // Null or empty queries return an empty list without walking the tree.
            if (string.IsNullOrEmpty(searchStr)) return res;

            //templates with the same name
            Templates itemsExactly = searchByNameExactly(searchStr);

            //templates starting with search string
            Templates itemsStartsWith = searchByNameStartsWith(searchStr);

            //templates containing search string
            Templates itemsContainsStr = searchByNameContains(searchStr);

            //templates containing all words from search string
            Templates itemsContainsWords = searchByNameContains(searchStr, true);

            // Tiers are appended in order: exact name, names starting with the query, names
            // containing it, names containing every word, then optional body matches. Each later
            // tier skips any ID already present, so an item keeps the rank of its first tier.
            res.AddRange(itemsExactly);
            // LookForItem also searches inside folders already in res, so when an original folder
            // object was added, its children count as present and are not added again.
            foreach (BaseTemplateItem item in itemsStartsWith)
            {
                if (res.LookForItem(item.ID)==null)
                {
                    res.Add(item);
                }
            }
            foreach (BaseTemplateItem item in itemsContainsStr)
            {
                if (res.LookForItem(item.ID)== null )
                {
                    res.Add(item);
                }
            }
            // Only multi-word queries produce results here; a query of one word yields an empty
            // list from this overload.
            foreach (BaseTemplateItem item in itemsContainsWords)
            {
                if (res.LookForItem(item.ID) == null)
                {
                    res.Add(item);
                }
            }

            // Body matches rank after every name match.
            if (searchInBody)
            {
                Templates bodyMatches = searchByTextContains(searchStr);

                // Body word matching splits on any whitespace, while name word matching splits on
                // spaces only.
                Templates bodyWordMatches = searchByTextContains(searchStr, true);
                foreach (BaseTemplateItem item in bodyMatches)
                {
                    if (res.LookForItem(item.ID) == null)
                    {
                        res.Add(item);
                    }
                }
                foreach (BaseTemplateItem item in bodyWordMatches)
                {
                    if (res.LookForItem(item.ID) == null)
                    {
                        res.Add(item);
                    }
                }
            }
            return res;
        }

        #region Search support

        /// <summary>
        /// searches all templates (included in folders)
        /// returns templates, whose names are identical to the searched string
        /// </summary>
        /// <param name="searchStr"></param>
        /// <returns></returns>
        private Templates searchByNameExactly(string searchStr)
        {
            // Finds names equal to the query, ignoring case by the current culture's lower-casing.
            // A matching folder is returned and not searched further; a folder that does not match
            // is searched recursively.
            Templates res = new Templates();
            //register of all letters is not meaningful
            searchStr = searchStr.ToLower();
            // Walks this level only; nesting is handled through the recursive calls on each
            // folder's Items.
            foreach (BaseTemplateItem item in this)
            {
                if (item is FolderItem)
                {
                    // The query was lower-cased once above, so only the name needs lowering here.
                    if (item.Name.ToLower() == searchStr)
                    {
                        //found folder
                        if (Settings.ShowFolderContent)
                        {
                            //do not copy
                            item.SearchIndex = item.Name.ToLower().IndexOf(searchStr);
                            // With ShowFolderContent the tree's own folder is returned and its
                            // SearchIndex is changed in place, so the mark stays on the tree entry
                            // after the search.
                            res.Add(item);
                        }
                        else
                        {
                            // Otherwise a new FolderItem built from the original is returned,
                            // leaving the tree entry unchanged.
                            FolderItem fld = new FolderItem(item);
                            fld.SearchIndex = item.Name.ToLower().IndexOf(searchStr);
                            res.Add(fld);

                        }
                    }
                    else
                    {
                        //recursive search in subfolders 
                        res.AddRange((item as FolderItem).Items.searchByNameExactly(searchStr));
                    }
                }
                else
                    if (item.Name.ToLower() == searchStr)
                {
                    TemplateItem temp = new TemplateItem(item);
                    // An exact match always starts at index 0, so SearchIndex is 0.
                    temp.SearchIndex = 0;
                    res.Add(temp);
                }
            }
            return res;
        }

        /// <summary>
        /// searches all templates (included in folders)
        /// returns templates, whose names start with a searched string
        /// </summary>
        /// <param name="searchStr"></param>
        /// <returns></returns>
        private Templates searchByNameStartsWith(string searchStr)
        {
            Templates res = new Templates();
            //register of all letters is not meaningful
            searchStr = searchStr.ToLower();
            foreach (BaseTemplateItem item in this)
            {
                if (item is FolderItem)
                {
                    // Exact matches are excluded so that they appear only in the first tier.
                    // Unlike searchByNameExactly, a matching folder is still searched recursively
                    // below.
                    if (item.Name.ToLower().StartsWith(searchStr) && item.Name.ToLower()!=searchStr)
                    {
                        //found folder
                        if (Settings.ShowFolderContent)
                        {
                            //do not copy
                            item.SearchIndex = item.Name.ToLower().IndexOf(searchStr);
                            res.Add(item);
                        }
                        else
                        {
                            FolderItem fld = new FolderItem(item);
                            fld.SearchIndex = item.Name.ToLower().IndexOf(searchStr);
                            res.Add(fld);

                        }
                    }
                    //recursive search in subfolders 
                    res.AddRange((item as FolderItem).Items.searchByNameStartsWith(searchStr));
                }
                else
                {
                    // Templates that start with the query also get SearchIndex 0, since the match
                    // begins at the first character.
                    if (item.Name.ToLower().StartsWith(searchStr) && item.Name.ToLower() != searchStr)
                    {
                        TemplateItem temp = new TemplateItem(item);
                        temp.SearchIndex = 0;
                        res.Add(temp);
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// searches all templates (included in folders)
        /// returns templates, whose names contain a searched string 
        /// </summary>
        /// <param name="searchStr"></param>
        /// <returns></returns>
        private Templates searchByNameContains(string searchStr)
        {
            Templates res = new Templates();
            //register of all letters is not meaningful
            searchStr = searchStr.ToLower();
            foreach (BaseTemplateItem item in this)
            {
                if (item is FolderItem)
                {
                    // Names starting with the query are excluded, leaving matches later in the
                    // name; SearchIndex then holds where the match begins, e.g. name "hello" with
                    // query "ll" gives 2, so comparerSearchIndex can put earlier matches first.
                    if (item.Name.ToLower().Contains(searchStr) && !item.Name.ToLower().StartsWith(searchStr))
                    {
                        //found folder
                        if (Settings.ShowFolderContent)
                        {
                            //do not copy
                            item.SearchIndex = item.Name.ToLower().IndexOf(searchStr);
                            res.Add(item);
                        }
                        else
                        {
                            FolderItem fld = new FolderItem(item);
                            fld.SearchIndex = item.Name.ToLower().IndexOf(searchStr);
                            res.Add(fld);

                        }
                    }
                    //recursive search in subfolders 
                    res.AddRange((item as FolderItem).Items.searchByNameContains(searchStr));
                }
                else
                {
                    if (item.Name.ToLower().Contains(searchStr) && !item.Name.ToLower().StartsWith(searchStr))
                    {
                        TemplateItem temp = new TemplateItem(item);
                        // Always greater than 0 here, because names starting with the query were
                        // excluded.
                        temp.SearchIndex = item.Name.ToLower().IndexOf(searchStr);
                        res.Add(temp);
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// searches all templates (included in folders)
        /// returns templates, whose names contain a searched string 
        /// </summary>
        /// <param name="searchStr"></param>
        /// <param name="byWords">source string is searched expolded by space</param>
        /// <returns></returns>
        private Templates searchByNameContains(string searchStr, bool byWords)
        {
            Templates res = new Templates();
            //register of all letters is not meaningful
            searchStr = searchStr.ToLower();
            // With byWords the query is split on spaces into words, and an item matches only if
            // its name contains every word, in any order.
            List<string> searchList = new List<string>();
            if (byWords)
            {
                // Example: "big red  car" gives ["big", "red", "car"]; the double space yields no
                // empty word because of RemoveEmptyEntries.
                string[] words = searchStr.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                searchList.Capacity = words.Length;
                searchList.AddRange(words);
            }
            else
            {
                searchList.Add(searchStr);
            }
            // With byWords, a query that splits into zero or one word returns an empty list, since
            // Capacity was set to the word count.
            if (searchList.Capacity <= 1) return res;

            foreach (BaseTemplateItem item in this)
            {
                bool corresponds = true;
                foreach (string searchString in searchList)
                {
                    if (item is FolderItem)
                    {
                        // The recursive call sits inside the word loop, so a folder's children are
                        // searched once for each word checked before the folder's own name fails;
                        // SearchText later drops repeated IDs.
                        res.AddRange((item as FolderItem).Items.searchByNameContains(searchStr, byWords));
                        if (!item.Name.ToLower().Contains(searchString))
                        {
                            corresponds = false;
                            break;
                        }
                    }
                    else
                        if (!item.Name.ToLower().Contains(searchString))
                    {
                        corresponds = false;
                        break;
                    }
                }
                if (corresponds)
                {
                    // Matches are always copies, whatever ShowFolderContent is set to.
                    BaseTemplateItem temp = (item is FolderItem) ? (BaseTemplateItem)new FolderItem(item) : new TemplateItem(item);
                    // SearchIndex is the position of the whole query in the name, so it is -1 when
                    // the words appear in a different order or with other text between them.
                    temp.SearchIndex = item.Name.ToLower().IndexOf(searchStr);
                    res.Add(temp);
                }
            }
            return res;
        }

        /// <summary>
        /// searches all templates (included in folders)
        /// returns templates, whose body contain a searched string 
        /// </summary>
        /// <param name="searchStr"></param>
        /// <returns></returns>
        private Templates searchByTextContains(string searchStr)
        {
            Templates res = new Templates();
            //register of all letters is not meaningful
            searchStr = searchStr.ToLower();
            foreach (BaseTemplateItem item in this)
            {
                if (item is FolderItem)
                {
                    // Folders are never matched by body; only their nested templates are searched.
                    res.AddRange((item as FolderItem).Items.searchByTextContains(searchStr));
                }
                else
                    if ((item as TemplateItem).Text.ToLower().Contains(searchStr))
                {
                    // Body matches are the tree's own TemplateItem objects, not copies, and their
                    // SearchIndex is left as it was.
                    res.Add(item);
                }
            }
            return res;
        }

        /// <summary>
        /// searches all templates (included in folders)
        /// returns templates, whose body contain a searched string 
        /// </summary>
        /// <param name="searchStr"></param>
        /// <param name="byWords">source string is searched expolded by space, punctuation or tab</param>
        /// <returns></returns>
        private Templates searchByTextContains(string searchStr, bool byWords)
        {
            Templates res = new Templates();
            //register of all letters is not meaningful
            searchStr = searchStr.ToLower();
            List<string> searchList = new List<string>();
            if (byWords)
            {
                // A null separator array splits on every whitespace character, so spaces, tabs and
                // line breaks all separate words.
                string[] words = searchStr.Split((string[])null, StringSplitOptions.RemoveEmptyEntries);
                searchList.Capacity = words.Length;
                searchList.AddRange(words);
            }
            else
            {
                searchList.Add(searchStr);
            }
            // As in searchByNameContains, a query of fewer than two words gives an empty list.
            if (searchList.Capacity <= 1) return res;

            foreach (BaseTemplateItem item in this)
            {
                bool corresponds = true;
                foreach (string searchString in searchList)
                {
                    if (item is FolderItem)
                    {
                        // Folders recurse once and then are marked as not matching, so a folder
                        // itself never enters the result.
                        res.AddRange((item as FolderItem).Items.searchByTextContains(searchStr, byWords));
                        corresponds = false;
                        break;
                    }
                    else
                        if (!(item as TemplateItem).Text.ToLower().Contains(searchString))
                    {
                        corresponds = false;
                        break;
                    }
                }
                if (corresponds)
                {
                    // Reached only for templates whose text contains every word; the original
                    // object is added.
                    res.Add(item);
                }
            }
            return res;
        }

        #endregion Search support

        /// <summary>
        /// search for item in templates collection
        /// </summary>		
        internal object LookForItem(Guid id)
        {
            // Depth-first search by Guid over templates and folders alike; returns the first match
            // as object, or null if nothing matches.
            object aItem = null;
            foreach (object item in this)
            {
                if (item is TemplateItem)
                {
                    if (id == (item as TemplateItem).ID)
                    {
                        aItem = item;
                        break;
                    }
                }
                else
                {
                    // A folder is tested itself before its children are searched.
                    if (id == (item as FolderItem).ID)
                    {
                        aItem = item;
                        break;
                    }
                    // A null result from the nested level lets the scan continue with the next
                    // entry at this level.
                    aItem = (item as FolderItem).Items.LookForItem(id);
                    if (aItem != null)
                    {
                        break;
                    }
                }
            }
            return aItem;
        }

        /// <summary>
        /// Finds a template by shortcut text. An entry matches if its ShortCut equals the text
        /// exactly, or if its ShortCut is empty and its ShortCutIndex equals the number mapped from
        /// the text. The first qualifying entry in depth-first order is returned, so an earlier
        /// index match wins over a later exact match.
        /// </summary>
        internal TemplateItem LookForItem(string shortcut)
        {
            TemplateItem aItem = null;
            int shortcutIndex;
            foreach (object item in this)
            {
                if (item is TemplateItem)
                {
                    // The comparison is case-sensitive.
                    if (shortcut == (item as TemplateItem).ShortCut)
                    {
                        aItem = item as TemplateItem;
                        break;
                    }
                    else if (aItem == null && (
                        string.IsNullOrEmpty((item as TemplateItem).ShortCut) &&
                        (item as TemplateItem).ShortCutIndex != -1))
                    {
                        // Maps "Ctrl+Shift+1" through "Ctrl+Shift+9" to 2 through 10 and
                        // "Ctrl+Shift+0" to 11; any other text, including null, leaves -100.
                        // Example: "Ctrl+Shift+3" matches a template with an empty ShortCut and
                        // ShortCutIndex 4.
                        shortcutIndex = -100;
                        switch (shortcut)
                        {
                            case "Ctrl+Shift+1": shortcutIndex = 2; break;
                            case "Ctrl+Shift+2": shortcutIndex = 3; break;
                            case "Ctrl+Shift+3": shortcutIndex = 4; break;
                            case "Ctrl+Shift+4": shortcutIndex = 5; break;
                            case "Ctrl+Shift+5": shortcutIndex = 6; break;
                            case "Ctrl+Shift+6": shortcutIndex = 7; break;
                            case "Ctrl+Shift+7": shortcutIndex = 8; break;
                            case "Ctrl+Shift+8": shortcutIndex = 9; break;
                            case "Ctrl+Shift+9": shortcutIndex = 10; break;
                            case "Ctrl+Shift+0": shortcutIndex = 11; break;
                        }
                        // A template whose ShortCutIndex is -1 never reaches this test, because of
                        // the check above.
                        if ((item as TemplateItem).ShortCutIndex == shortcutIndex)
                        {
                            aItem = item as TemplateItem;
                            break;
                        }
                    }
                }
                else
                {
                    aItem = (item as FolderItem).Items.LookForItem(shortcut);
                    if (aItem != null)
                    {
                        break;
                    }
                }
            }
            return aItem;
        }

        /// <summary>
        /// Same matching rules as LookForItem(string), but every qualifying template in the tree is
        /// collected in depth-first order instead of stopping at the first one.
        /// </summary>
        internal List<TemplateItem> LookForItems(string shortcut)
        {
            List<TemplateItem> aItems = new List<TemplateItem>();
            int shortcutIndex;
            foreach (object item in this)
            {
                if (item is TemplateItem)
                {
                    if (shortcut == (item as TemplateItem).ShortCut)
                    {
                        aItems.Add(item as TemplateItem);
                    }
                    else if ((
                        string.IsNullOrEmpty((item as TemplateItem).ShortCut) &&
                        (item as TemplateItem).ShortCutIndex != -1))
                    {
                        shortcutIndex = -100;
                        switch (shortcut)
                        {
                            case "Ctrl+Shift+1": shortcutIndex = 2; break;
                            case "Ctrl+Shift+2": shortcutIndex = 3; break;
                            case "Ctrl+Shift+3": shortcutIndex = 4; break;
                            case "Ctrl+Shift+4": shortcutIndex = 5; break;
                            case "Ctrl+Shift+5": shortcutIndex = 6; break;
                            case "Ctrl+Shift+6": shortcutIndex = 7; break;
                            case "Ctrl+Shift+7": shortcutIndex = 8; break;
                            case "Ctrl+Shift+8": shortcutIndex = 9; break;
                            case "Ctrl+Shift+9": shortcutIndex = 10; break;
                            case "Ctrl+Shift+0": shortcutIndex = 11; break;
                        }
                        // The mapping is recomputed for every candidate; a template may enter the
                        // list through this branch or the exact one, never both.
                        if ((item as TemplateItem).ShortCutIndex == shortcutIndex)
                        {
                            aItems.Add(item as TemplateItem);
                        }
                    }
                }
                else
                {
                    // Nested results are appended at the folder's place, so the list follows the
                    // tree's order.
                    aItems.AddRange((item as FolderItem).
                        Items.LookForItems(shortcut));
                }
            }
            return aItems;
        }

        /// <summary>
        /// Finds the first template whose Name equals templateName exactly and case-sensitively,
        /// searching depth-first; folder names are never matched.
        /// </summary>
        internal TemplateItem LookForItem2(string templateName)
        {
            TemplateItem aItem = null;
            foreach (object item in this)
            {
                if (item is TemplateItem)
                {
                    if (templateName == (item as TemplateItem).Name)
                    {
                        aItem = item as TemplateItem;
                        break;
                    }
                }
                else
                {
                    aItem = (item as FolderItem).Items.LookForItem2(templateName);
                    if (aItem != null)
                    {
                        break;
                    }
                }
            }
            return aItem;
        }

        /// <summary>
        /// Browses tree structure tO find and delete the item
        /// </summary>
        /// <param name="id">id of templet/folder</param>
        /// <returns></returns>
        internal bool DeleteItem(Guid id, TemplateInfo info, bool toRecycle)
        {
            // Removes the first entry with this Guid from wherever it is in the tree and stops;
            // with a Virtual info only the in-memory entry is removed and the database is left
            // alone.
            for (int i = 0; i < this.Count; i++)
            {
                object item = this[i];
                if (item is TemplateItem)
                {
                    if (id == (item as TemplateItem).ID)
                    {
                        // The entry is removed from memory before the database call, so it is gone
                        // from the tree even if that call throws.
                        this.Remove(item);
                        //delete file with RTF body
                        if (info.Status != TemplateStatus.Virtual)
                        {
                            // The row is rebuilt from the removed template to pass its data to
                            // deleteRow, together with the recycle flag.
                            SQLiteAccessor.deleteRow(new RawTemplateItem(item), info, toRecycle);
                        }
                        return true;
                    }
                }
                else
                {
                    if (id == (item as FolderItem).ID)
                    {
                        this.Remove(item);
                        if (info.Status != TemplateStatus.Virtual)
                        {
                            SQLiteAccessor.deleteFolder(item as FolderItem, info, toRecycle);
                        }
                        return true;
                    }
                    // Recursion returns true as soon as a nested level removes the item, which
                    // also stops the scan here.
                    if ((item as FolderItem).Items.DeleteItem(id,info,toRecycle))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// adds a new template to the branch
        /// </summary>
        internal void AddChildTemplate(TemplateItem template)
        {
            // Positions beyond the end are clamped, e.g. Position 9 in a list of 3 inserts at
            // index 3; a negative Position makes ArrayList.Insert throw.
            this.Insert((template.Position > this.Count)? this.Count: template.Position, template);
        }

        /// <summary>
        /// adds a new template to the branch. The template contains Guid, empty RTF and its font is set accordingly to settings
        /// </summary>
        /// <param name="name"></param>
        /// <returns>a new template with Guid and empty RTF</returns>
        internal TemplateItem AddNewChildTemplate(TemplateItem template)
        {
            // Builds a new object from the given one's fields, keeping its Guid and RTF data, and
            // appends it at the end of this level without setting Position.
            TemplateItem newTemplate = new TemplateItem();

            newTemplate.FillContent(template.ID,
                template.Name, template.Text,
                template.SmartTag, template.ShortCut, template.Created, template.Used, template.Modified, template.ShortCutIndex, template.Favorite, template.RtfText, template.RtfId);
            // The new template gets its own TemplateInfo built from the source template.
            newTemplate.info = new TemplateInfo(template);
            this.Add(newTemplate);
            return newTemplate;

        }

        /// <summary>
        /// adds a new folder to the branch
        /// </summary>
        /// <param name="folder">new folder to insert</param>
        internal FolderItem AddChildFolder(FolderItem folder)
        {
            // A folder added to a folder's Items takes that folder's TreeId as ParentId and a
            // TemplateInfo built from it; at the top level ParentId becomes -1.
            if (this.Parent != null) {
                folder.ParentId = Parent.TreeId;
                folder.info = new TemplateInfo(Parent);
            }
            else
                folder.ParentId = -1;
            // Inserted at its Position, clamped to the count, as AddChildTemplate does.
            this.Insert((folder.Position > this.Count) ? this.Count : folder.Position, folder);
            return folder;
        }

        /// <summary>
        /// inserts  new  folder in the tree
        /// </summary>
        /// <param name="index"></param>
        /// <param name="folder"></param>
        internal void InsertChildFolder(int index, FolderItem folder)
        {
            // Without a Parent the folder's ParentId and info are left as they were.
            if (Parent!=null) {
                folder.ParentId = Parent.TreeId;
                folder.info = new TemplateInfo(Parent);
            }
            // Position is set to the actual index, as InsertChildTemplate does.
            folder.Position = index;
            // The index must be between 0 and Count, or ArrayList.Insert throws.
            this.Insert(index, folder);
        }

        /// <summary>
        /// Creates a template from separate values with RtfId -1 and inserts it at index without
        /// setting Position or info.
        /// </summary>
        internal TemplateItem InsertChildTemplate(int index, Guid id, string name, string text, string smartTag, string shortCut, DateTime created, DateTime used, DateTime modified, int imageIndex, int imageIndex2, string rtfText)
        {
            TemplateItem newTemplate = new TemplateItem();
            // The two image-index arguments fill the slots where AddNewChildTemplate passes
            // ShortCutIndex and Favorite.
            newTemplate.FillContent(id, name, text, smartTag, shortCut, created, used, modified, imageIndex, imageIndex2, rtfText, -1);
            this.Insert(index, newTemplate);
            return newTemplate;
        }
        /// <summary>
        /// Inserts an existing template at index and records that index as its Position.
        /// </summary>
        internal TemplateItem InsertChildTemplate(int index,TemplateItem template)
        {
            template.Position = index;
            this.Insert(index, template);
            return template;
        }
        /// <summary>
        /// sorts items using differnet comparers
        /// </summary>
        /// <param name="sortIndex">0- LastUsed, 1 - Frequency, 2 - Name, 3 - Position, 4 - SearchIndex</param>
        internal void SortBy(int sortIndex)
        {
            // Only this level is sorted; other values leave the order unchanged. The comparers
            // used by indexes 0 and 1 read TemplateItem members, and index 0 expects every entry
            // to be a TemplateItem.
            switch (sortIndex)
            {
                case 0:
                    Sort(new comparerLastUsed());
                    break;
                case 1:
                    this.Sort(new comparerFrequency());
                    break;
                case 2:
                    this.Sort(new comparerName());
                    break;
                case 3:
                    this.Sort(new comparerPosition());
                    break;
                case 4:
                    this.Sort(new comparerSearchIndex());
                    break;
            }
        }
        /// <summary>
        /// adds a new folder to the branch
        /// </summary>
        /// <param name="name"></param>
        /// <param name="expanded"></param>
        internal FolderItem AddChildFolder(Guid id, string name, bool expanded)
        {
            // Appends at the end; ParentId and info stay as the FolderItem constructor sets them.
            FolderItem aFolder = new FolderItem(id, name, expanded);
            this.Add(aFolder);
            return aFolder;
        }

        /// <summary>
        /// Appends a template built from separate values at the end of this level; LoadFolder uses
        /// it for every template node.
        /// </summary>
        internal TemplateItem AddChildTemplate(Guid id,
                string name, string text, string smartTag, string shortCut,
                DateTime created, DateTime used, DateTime modified,
                int imageIndex, int imageIndex2, int count,
                string rtfText)
        {
            TemplateItem newTemplate = new TemplateItem(id, name, text, smartTag, shortCut, created, used, modified,
                imageIndex, imageIndex2, count, rtfText);
            this.Add(newTemplate);
            return newTemplate;
        }

        #region Load from XML

        /// <summary>
        /// Fills folder from the child nodes of folderNode: "folder" nodes become folders and are
        /// read recursively into their Items, and every other node becomes a template. A missing
        /// "name" attribute throws, and values are parsed without validation, so malformed numbers
        /// or Guids throw too.
        /// </summary>
        internal void LoadFolder(System.Xml.XmlNode folderNode, Templates folder, bool isShared)
        {
            Guid aID = Guid.Empty;
            string tmpExpanded = "False";
            bool expanded = false;
            DateTime created = DateTime.Now;
            DateTime used = DateTime.Now;
            DateTime modified = DateTime.Now;
            string smartTag = string.Empty;
            string shortCut = string.Empty;
            int count = 0;
            string text = string.Empty; ;
            int imageIndex = -1;
            int imageIndex2 = -1;
            string rtfText = string.Empty;
            FolderItem childFolder = null;
            TemplateItem childTemplate = null;
            foreach (System.Xml.XmlNode childNode in folderNode)
            {
                // A missing or empty "hint" gives the item a new Guid; a value that is not a Guid
                // makes the Guid constructor throw.
                if (childNode.Attributes["hint"] == null)
                {
                    aID = Guid.NewGuid();
                }
                else
                    if (childNode.Attributes["hint"].Value == "")
                {
                    aID = Guid.NewGuid();
                }
                else
                {
                    // Keeping the stored Guid lets RTF files and database rows named after it
                    // still match.
                    aID = new Guid(childNode.Attributes["hint"].Value);
                }
                if (childNode.Name == "folder")
                {
                    tmpExpanded = "False";
                    if (childNode.Attributes["expanded"] != null)
                    {
                        tmpExpanded = childNode.Attributes["expanded"].Value;
                    }
                    expanded = false;
                    try
                    {
                        // Accepts "True"/"False" in any case; if that fails, a number is tried, so
                        // "1" means expanded and "0" not.
                        expanded = Convert.ToBoolean(tmpExpanded);
                    }
                    catch
                    {
                        // A value that is neither a boolean nor an integer throws out of
                        // LoadFolder.
                        expanded = Convert.ToBoolean(Convert.ToInt32(tmpExpanded));
                    }
                    // The folder is appended, so XML order becomes tree order.
                    childFolder = folder.AddChildFolder(aID, childNode.Attributes["name"].Value, expanded);
                    if (childNode.Attributes["fullpath"] != null)
                    {
                        childFolder.RecycleFullPath = childNode.Attributes["fullpath"].Value;
                    }
                    //further recursion into folders
                    LoadFolder(childNode, childFolder.Items, isShared);

                }
                else
                {
                    // Each date defaults to the current time when its attribute is missing or
                    // cannot be parsed.
                    created = DateTime.Now;
                    if (childNode.Attributes["created"] != null)
                    {
                        try
                        {
                            // The value is first read as a 64-bit number in DateTime.ToBinary
                            // form; if that fails, it is parsed as date text in the current
                            // culture.
                            created = DateTime.FromBinary(Convert.ToInt64(childNode.Attributes["created"].Value));
                        }
                        catch
                        {
                            DateTime result;
                            // When both forms fail, the default set above is kept.
                            if (DateTime.TryParse(childNode.Attributes["created"].Value, out result))
                            {
                                created = result;
                            }
                        }
                    }
                    used = DateTime.Now;
                    if (childNode.Attributes["used"] != null)
                    {
                        try
                        {
                            used = DateTime.FromBinary(Convert.ToInt64(childNode.Attributes["used"].Value));
                        }
                        catch
                        {
                            DateTime result;
                            if (DateTime.TryParse(childNode.Attributes["used"].Value, out result))
                            {
                                used = result;
                            }
                        }
                    }
                    modified = DateTime.Now;
                    if (childNode.Attributes["modified"] != null)
                    {
                        try
                        {
                            modified = DateTime.FromBinary(Convert.ToInt64(childNode.Attributes["modified"].Value));
                        }
                        catch
                        {
                            DateTime result;
                            if (DateTime.TryParse(childNode.Attributes["modified"].Value, out result))
                            {
                                modified = result;
                            }
                        }
                    }
                    smartTag = string.Empty;
                    if (childNode.Attributes["smarttag"] != null)
                    {
                        smartTag = childNode.Attributes["smarttag"].Value;
                    }
                    shortCut = string.Empty;
                    if (childNode.Attributes["shortcut"] != null)
                    {
                        shortCut = childNode.Attributes["shortcut"].Value;
                    }
                    count = 0;
                    if (childNode.Attributes["count"] != null)
                    {
                        // "count", "imageindex" and "imageindex2" must be integers when present,
                        // or Convert.ToInt32 throws.
                        count = Convert.ToInt32(childNode.Attributes["count"].Value);
                    }
                    text = childNode.InnerText;
                    // Trailing tabs are stripped from the node text, e.g. "abc\t\t" becomes "abc";
                    // other trailing whitespace stays.
                    while (text.EndsWith("\t"))
                    {
                        text = text.Remove(text.Length - 1);
                    }
                    imageIndex = -1;
                    if (childNode.Attributes["imageindex"] != null)
                    {
                        imageIndex = Convert.ToInt32(childNode.Attributes["imageindex"].Value);
                    }
                    imageIndex2 = -1;
                    if (childNode.Attributes["imageindex2"] != null)
                    {
                        imageIndex2 = Convert.ToInt32(childNode.Attributes["imageindex2"].Value);
                    }
                    rtfText = string.Empty;
                    if (childNode.Attributes["RTF"] != null)
                    {
                        rtfText = childNode.Attributes["RTF"].Value;
                    }
                    // The RTF body comes from the "RTF" attribute, not from a file.
                    childTemplate = folder.AddChildTemplate(aID,
                        childNode.Attributes["name"].Value, text, smartTag, shortCut, created, used, modified, imageIndex, imageIndex2, count, rtfText);
                    if (childNode.Attributes["fullpath"] != null)
                    {
                        childTemplate.RecycleFullPath = childNode.Attributes["fullpath"].Value;
                    }
                }
            }
            //load from XML
            return;
        }

        /// <summary>
        /// loads templates from XML
        /// </summary>
        public void LoadFromXML(string fileName, bool isConversionNeeded, bool isShared)
        {
            // The argument is used only when no file name was set before.
            if (string.IsNullOrEmpty(this._FileName)) this._FileName = fileName;
            // A missing file leaves the list unchanged without error.
            if (System.IO.File.Exists(this._FileName))
            {
                bool blnContinue = false;
                int attempt = 1;
                System.Xml.XmlDocument loadDoc = new System.Xml.XmlDocument();
                System.Xml.XmlElement loadRoot;
                while (!blnContinue)
                {
                    try
                    {
                        // At most 100 load attempts are made.
                        if (attempt > 100)
                        {
                            break;
                        }
                        loadDoc.Load(this._FileName);
                        blnContinue = true;
                    }
                    catch (Exception e)
                    {
                        // Without conversion any load error is rethrown to the caller.
                        if (!isConversionNeeded)
                        {
                            throw;
                        }
                        else if (e is System.Xml.XmlException)
                        {
                            System.Xml.XmlException exc = e as System.Xml.XmlException;
                            int lineNumber = exc.LineNumber;
                            int linePosition = exc.LinePosition;
                            // Before each repair the file is copied next to itself with its
                            // extension replaced by ".old" plus the attempt number, e.g. "t.xml"
                            // becomes "t.old1".
                            System.IO.File.Copy(this._FileName, System.IO.Path.ChangeExtension(this._FileName, ".old" + attempt.ToString()), true);
                            string[] rows = System.IO.File.ReadAllLines(this._FileName, System.Text.Encoding.UTF8);
                            rows[lineNumber - 1] = rows[lineNumber - 1].Remove(linePosition - 1, 1);
                            System.IO.File.WriteAllLines(this._FileName, rows, System.Text.Encoding.UTF8);
                            // Each repair removes one character, so every later attempt faces a
                            // file one character shorter.
                            attempt++;
                        }
                        else
                        {
                            // Other errors during conversion end the loop, and loading goes on
                            // with whatever loadDoc holds.
                            blnContinue = true;
                        }
                    }
                }
                // The root element's children become the top level of this list.
                loadRoot = loadDoc.DocumentElement;
                //new recursion
                this.LoadFolder(loadRoot, this, isShared);
            }
        }

        #endregion Load from XML

        #region Sorters

        /// <summary>
        /// Most recently used first: a later Used date sorts earlier.
        /// </summary>
        private class comparerLastUsed : IComparer
        {
            int IComparer.Compare(object x, object y)
            {
                // Both arguments are cast to TemplateItem, so a FolderItem here gives a null and
                // the comparison throws.
                if ((x as TemplateItem).Used > (y as TemplateItem).Used)
                {
                    return -1;
                }
                else
                    if ((x as TemplateItem).Used < (y as TemplateItem).Used)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Most used first by Count; any pair involving a folder compares equal, so folders keep no
        /// defined place.
        /// </summary>
        private class comparerFrequency : IComparer
        {
            int IComparer.Compare(object x, object y)
            {
                // Only pairs of two templates are ordered.
                if (x is TemplateItem && y is TemplateItem)
                {
                    if ((x as TemplateItem).Count > (y as TemplateItem).Count)
                    {
                        return -1;
                    }
                    else
                        if ((x as TemplateItem).Count < (y as TemplateItem).Count)
                    {
                        return 1;
                    }
                }
                return 0;
            }
        }
        /// <summary>
        /// Ascending SearchIndex, so items whose match starts earlier in the name come first; exact
        /// and starts-with matches have 0.
        /// </summary>
        private class comparerSearchIndex : IComparer
        {
            int IComparer.Compare(object x, object y)
            {
                if ((x as BaseTemplateItem).SearchIndex < (y as BaseTemplateItem).SearchIndex)
                {
                    return -1;
                }
                else
                    if ((x as BaseTemplateItem).SearchIndex > (y as BaseTemplateItem).SearchIndex)
                    {
                        return 1;
                    }
                return 0;
            }
        }

        /// <summary>
        /// Ascending Position, for templates and folders alike.
        /// </summary>
        private class comparerPosition : IComparer
        {
            private Comparer _comparer = new Comparer(CultureInfo.CurrentCulture);
            int IComparer.Compare(object x, object y)
            {
                // Position is read through reflection by name, so any element with an int Position
                // property works; an element without one makes InvokeMember throw.
                return _comparer.Compare((int)x.GetType().InvokeMember("Position",
                        BindingFlags.GetProperty,
                        null,
                        x,
                        null), (int)y.GetType().InvokeMember("Position",
                        BindingFlags.GetProperty,
                        null,
                        y,
                        null));
            }
        }

        /// <summary>
        /// Both templates and folders are cast to BaseTemplateItem and compared by Name.
        /// </summary>
        private class comparerName : IComparer
        {
            int IComparer.Compare(object x, object y)
            {

                // Case-insensitive order by the current culture; templates and folders are both
                // ordered by their names.
                return new CaseInsensitiveComparer().Compare((x as BaseTemplateItem).Name, (y as BaseTemplateItem).Name);
            }
        }

        #endregion Sorters

    }
}
