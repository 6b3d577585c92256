/*
 * Loads one shared templates file into three Templates collections, for all templates, favorites
 * and recent entries, and adds them to the owner form's tabs. The constructor does all the work;
 * on a failure it logs, warns the user and leaves Templates and Favorites null, while a file that
 * does not exist is skipped silently with every collection left null.
 */
using DevExpress.XtraTreeList.Nodes;
using System;
using System.Runtime.InteropServices;
using System.IO;
using ObroVik.AddIns.olTemplatePhrases;
using ObroVik.AddIns.olTemplatePhrases.Localization;

namespace olTemplatePhrases {
  [ComVisible(false)]
  class SharedItem {
    private bool readOnly;
    private TreeListNode sharedNode;    
    private TreeListNode sharedFavoriteNode;
    public Templates Templates;
    public Templates Favorites;
    public Templates Recent;
    public string FileName = "";

    public bool ReadOnly {
      get { return readOnly; }
    }
    public TreeListNode SharedNode { get => sharedNode; set => sharedNode = value; }
    public TreeListNode SharedFavoriteNode { get => sharedFavoriteNode; set => sharedFavoriteNode = value; }
    /// <summary>
    /// -1 when no shared node has been added, as after a failed or skipped load.
    /// </summary>
    public int SharedNodeIndex { get => SharedNode != null ? CustomDXTreeList.NodeIndex(SharedNode) : -1; }

    public SharedItem(string fileName, ucMainFormNew owner) {
      try {
        FileName = fileName;
        var fi = new FileInfo(FileName);
        if(fi.Exists) {
          // A file that is not a templates database cannot be loaded: the catch below says so.
          if(!SQLiteAccessor.tablesExist(new TemplateInfo(TemplateStatus.Shared, fileName)))
            throw new InvalidDataException(fileName);
          Templates = new Templates(fileName);
          Favorites = new Templates(fileName);
          Recent = new Templates(fileName);
          // ReadOnly reflects the file attribute at load time only.
          readOnly = (File.GetAttributes(fileName) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly;
          Templates.LoadTreeFromSql(new TemplateInfo(TemplateStatus.Shared, fileName));
          Favorites.LoadTreeFromSql(new TemplateInfo(TemplateStatus.Favorite | TemplateStatus.Shared, fileName));
          Recent.LoadTreeFromSql(new TemplateInfo(TemplateStatus.Recent, fileName));
          sharedNode = owner.TabTemplates.AddSharedTemplates(Templates);
          // A favorites root node, named after the shared templates folder and tagged with a
          // Favorite and Shared FolderItem, is added only when the file has favorites; otherwise
          // SharedFavoriteNode stays null.
          if(Favorites.Count > 0) {
            sharedFavoriteNode = owner.TabFavorites.AppendNode(null);
            if(sharedFavoriteNode != null) {
              sharedFavoriteNode.SetValue(0, (sharedNode.Tag as FolderItem).Name);
              var fi1 = new FolderItem();
              fi1.Name = (sharedNode.Tag as FolderItem).Name;
              fi1.info = new TemplateInfo(TemplateStatus.Favorite | TemplateStatus.Shared, fileName);
              sharedFavoriteNode.Tag = fi1;
              owner.TabFavorites.AddSharedFavorites(Favorites, sharedFavoriteNode);
              sharedFavoriteNode.Expanded = true;
            }
          }
        }
      } catch(Exception ex) {
        Templates = null;
        Favorites = null;
        AddinManager.Logger.AddException("ctor SharedItem", ex);
        ObroVik.AddIns.Common.Messages.ShowWarning(AddinImages.template_phrases,
          String.Format(messages.errorCannotLoadSharedTemplates, strings.ProductNameShort, fileName),
          strings.ProductNameShort);
      }
    }
  }
}
