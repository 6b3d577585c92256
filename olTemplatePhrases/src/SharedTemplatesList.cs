/*
 * Keeps the connected shared template databases, keyed by file name, and mirrors each one as root
 * nodes in the owner form's Templates and Favorites trees. Connecting builds a SharedItem and, on
 * success, stores it and writes the key list to Settings.SharingList. Disconnecting first asks the
 * user, then removes the database's entries from the Recent tab, removes its tree nodes and saves
 * the list again. Lookup and delete methods walk every connected item and stop at the first hit,
 * while the search methods merge results from all items.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ObroVik.MSO;
using ObroVik.OL;
using DevExpress.Utils;
using DevExpress.XtraTreeList.Nodes;
using ObroVik.AddIns;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.olTemplatePhrases;
using Localization = ObroVik.AddIns.olTemplatePhrases.Localization;


namespace olTemplatePhrases
{
    [ComVisible(false)]
    class SharedTemplatesList : Dictionary<string, SharedItem>
    {
        /// <summary>
        /// Form whose TabTemplates, TabFavorites and TabRecent trees this class edits; it is also
        /// handed to every SharedItem created here.
        /// </summary>
        ucMainFormNew Owner;

        public SharedTemplatesList(ucMainFormNew owner)
        {
            Owner = owner;
        }

        /// <summary>
        /// Returns true only when a new item with a tree node was stored and the list was saved.
        /// The main templates database is refused with a warning, and any exception is logged and
        /// yields false.
        /// </summary>
        public bool AddSharedTemplates(string sharedFileName)
        {
            try
            {
                if (sharedFileName == Settings.TemplatesDatabase)
                {
                    Messages.ShowWarning(AddinImages.template_phrases, Localization.messages.msgDatabaseInUse, Localization.strings.ProductNameShort);
                    return false;
                }

                if (!ContainsKey(sharedFileName))
                {
                    SharedItem newItem = new SharedItem(sharedFileName, Owner);
                    // An item whose SharedNode or Templates stayed null is not stored, and false is
                    // returned without a message. A name that is already connected also returns false
                    // silently.
                    if (newItem.SharedNode != null && newItem.Templates == null)
                    {
                        Owner.TabTemplates.RemoveNode(newItem.SharedNode);
                        if (newItem.SharedFavoriteNode != null)
                        {
                            Owner.TabFavorites.RemoveNode(newItem.SharedFavoriteNode);
                        }
                    }
                    else if (newItem.SharedNode != null)
                    {
                        this.Add(sharedFileName, newItem);
                        // Saving after Add makes the persisted list include the new key.
                        SaveToSettings();
                        return true;
                    }
                }

                return false;
            }
            catch (Exception e)
            {
                AddinManager.Logger.AddException("AddSharedTemplates", e);
                return false;
            }

        }

        /// <summary>
        /// Does nothing for an unknown name or when the user answers No. On Yes, Recent entries are
        /// removed while sharedItem.Templates is still reachable. Then the favorites node, the
        /// dictionary entry and the saved list are updated, and the templates root node is removed
        /// last.
        /// </summary>
        public void RemoveSharedTemplates(string sharedFileName)
        {

            if (ContainsKey(sharedFileName))
            {
                SharedItem sharedItem = this.GetItem(sharedFileName);

                if (sharedItem != null)
                {
                    string question = string.Format(Localization.messages.confirmationDisconnectFolder, sharedFileName);


                    if (Messages.ShowQuestion(AddinImages.template_phrases, question, Localization.strings.ProductNameShort, MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        DeleteLinkedToShareItems(sharedItem.Templates);

                        if (sharedItem.Favorites != null && sharedItem.SharedFavoriteNode != null)
                        {
                            Owner.TabFavorites.RemoveNode(sharedItem.SharedFavoriteNode);
                        }

                        // The entry is removed before SaveToSettings so that the saved list no
                        // longer contains this name.
                        this.Remove(sharedFileName);

                        SaveToSettings();

                        Owner.TabTemplates.RemoveNode(sharedItem.SharedNode);
                    }

                }
            }
        }


        /// <summary>
        /// Removes the tree nodes and Recent links of every item and empties the dictionary. It
        /// does not call SaveToSettings, so Settings.SharingList keeps the names it held before.
        /// </summary>
        public void ClearAll()
        {
            foreach (SharedItem sharedItem in this.Values)
            {
                Owner.TabTemplates.RemoveNode(sharedItem.SharedNode);

                DeleteLinkedToShareItems(sharedItem.Templates);

                if (sharedItem.Favorites != null && sharedItem.SharedFavoriteNode != null)
                {
                    Owner.TabFavorites.RemoveNode(sharedItem.SharedFavoriteNode);
                }
            }

            // Clearing happens after the loop because changing the dictionary while enumerating
            // Values would throw InvalidOperationException.
            this.Clear();

        }

        /// <summary>
        /// Walks the collection from last to first. For each TemplateItem, it looks up a node with
        /// the same ID in the Recent tab and deletes that node if one is found; other item types
        /// are skipped.
        /// </summary>
        private void DeleteLinkedToShareItems(Templates items)
        {
            for (int i = items.Count - 1; i >= 0; i--)
            {
                if (items[i] is TemplateItem)
                {

                    Guid ID = (items[i] as BaseTemplateItem).ID;

                    TreeListNode node = Owner.TabTemplates.FindNodeByID(ID);

                    node = Owner.TabRecent.FindNodeByID(ID);

                    if (node != null)
                    {
                        Owner.TabRecent.DeleteNode(node);
                    }
                }
            }
        }

        /// <summary>
        /// A null or empty name yields null. Otherwise the stored item is returned, or null when
        /// the name is not connected.
        /// </summary>
        public SharedItem GetItem(string sharedFileName)
        {
            if (string.IsNullOrEmpty(sharedFileName))
            {
                return null;
            }

            if (ContainsKey(sharedFileName))
            {
                SharedItem result = null;

                this.TryGetValue(sharedFileName, out result);

                return result;
            }

            return null;
        }

        /// <summary>
        /// Uses the info's FileName as the dictionary key, so it matches only when that file name
        /// is exactly a connected key.
        /// </summary>
        public SharedItem GetItem(TemplateInfo info)
        {
            if (ContainsKey(info.FileName))
            {
                SharedItem result = null;

                this.TryGetValue(info.FileName, out result);

                return result;
            }
            return null;
        }


        /// <summary>
        /// Matches by node reference against SharedNode with a linear scan; a different node object
        /// yields null.
        /// </summary>
        public SharedItem GetItem(TreeListNode sharedRootNode)
        {

            foreach (SharedItem sharedItem in this.Values)
            {
                if(sharedItem.SharedNode == sharedRootNode)
                {
                    return sharedItem;
                }
            }
            return null;
        }

        /// <summary>
        /// Unlike GetItem(TreeListNode), this compares the IDs of the BaseTemplateItem objects
        /// stored in the nodes' Tags. Any node carrying the same root item therefore counts, while
        /// a node without a Tag gives false.
        /// </summary>
        public bool IsSharedRootNode(TreeListNode node)
        {
            if (node == null)
            {
                return false;
            }

            foreach (SharedItem sharedItem in this.Values)
            {
                if (node.Tag != null && sharedItem.SharedNode != null)
                {
                    if ((sharedItem.SharedNode.Tag as BaseTemplateItem).ID.Equals((node.Tag as BaseTemplateItem).ID))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Same ID-based test as IsSharedRootNode, applied to each item's root node in the
        /// Favorites tree.
        /// </summary>
        public bool IsSharedRootFavoriteNode(TreeListNode node)
        {
            if (node == null)
            {
                return false;
            }

            foreach (SharedItem sharedItem in this.Values)
            {

                if (node.Tag != null && sharedItem.SharedFavoriteNode != null)
                {
                    if ((sharedItem.SharedFavoriteNode.Tag as BaseTemplateItem).ID.Equals((node.Tag as BaseTemplateItem).ID))
                    {
                        return true;
                    }
                }
            }

            return false;
        }


        /// <summary>
        /// Returns the first match in dictionary enumeration order. If two shared databases define
        /// the same shortcut, which one is returned depends on that order.
        /// </summary>
        internal TemplateItem LookForItem(string shortcut)
        {
            TemplateItem result = null;

            foreach (SharedItem shared in this.Values)
            {
                result = shared.Templates.LookForItem(shortcut);
                if (result != null)
                {
                    break;
                }
            }

            return result;
        }


        /// <summary>
        /// Returns whatever the first database's Templates.LookForItem yields for this ID, typed as
        /// object, or null when no database has it.
        /// </summary>
        internal object LookForItem(Guid id)
        {
            object result = null;

            foreach (SharedItem shared in this.Values)
            {
                result = shared.Templates.LookForItem(id);
                if (result != null)
                {
                    break;
                }
            }

            return result;

        }


        /// <summary>
        /// Stops at the first database whose Templates reports a successful delete. The result is
        /// false when no database held the item.
        /// </summary>
        internal bool DeleteItem(BaseTemplateItem item)
        {
            bool result = false;
            foreach (SharedItem shared in this.Values)
            {
                result = shared.Templates.DeleteItem(item.ID, item.info, false);
                if (result)
                {
                    break;
                }
            }
            return result;
        }


        /// <summary>
        /// Same first-hit scan as LookForItem(Guid), but over each item's Favorites collection.
        /// </summary>
        internal object LookForItemFavorites(Guid id)
        {
            object result = null;

            foreach (SharedItem shared in this.Values)
            {
                result = shared.Favorites.LookForItem(id);
                if (result != null)
                {
                    break;
                }
            }
            return result;
        }


        /// <summary>
        /// First-hit lookup by template name across all connected databases, in dictionary order.
        /// </summary>
        internal TemplateItem LookForItem2(string templateName)
        {
            TemplateItem result = null;
            foreach (SharedItem shared in this.Values)
            {
                result = shared.Templates.LookForItem2(templateName);
                if (result != null)
                {
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Unlike the lookups, searches skip items whose collection is null and concatenate the
        /// matches from every database instead of stopping at the first.
        /// </summary>
        internal Templates SearchText(string searchStr, bool searchInBody)
        {
            Templates result = new Templates();

            foreach (SharedItem shared in this.Values)
            {
                if (shared.Templates != null)
                {
                    result.AddRange(shared.Templates.SearchText(searchStr, searchInBody));
                }
            }
            return result;

        }

        internal Templates SearchTextInFavorites(string searchStr, bool searchInBody)
        {
            Templates result = new Templates();

            foreach (SharedItem shared in this.Values)
            {
                if (shared.Favorites != null)
                {
                    result.AddRange(shared.Favorites.SearchText(searchStr, searchInBody));
                }
            }
            return result;
        }

        internal Templates SearchTextInRecent(string searchStr, bool searchInBody)
        {
            Templates result = new Templates();

            foreach (SharedItem shared in this.Values)
            {
                if (shared.Recent != null)
                {
                    result.AddRange(shared.Recent.SearchText(searchStr, searchInBody));
                }
            }
            return result;
        }


        /// <summary>
        /// Writes the keys in ascending SharedNodeIndex order. For example, items A with index 2
        /// and B with index 0 are saved as [B, A]. Failures are logged rather than thrown, so
        /// callers always continue.
        /// </summary>
        internal void SaveToSettings()
        {
            try
            {
                List<string> result = new List<string>();

                var res = from entry in this
                          orderby entry.Value.SharedNodeIndex
                          select entry.Key;

                if (res != null)
                {
                    result = new List<string>(res);
                }

                Settings.SharingList = result;

            }
            catch (Exception e)
            {
                AddinManager.Logger.AddException("SharedTemplatesList.SaveToSettings()", e);
            }

        }
    }
}
