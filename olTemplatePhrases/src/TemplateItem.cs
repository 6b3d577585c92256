/*
 * Represents one stored text template and expands its macros into an Outlook mail item. Template
 * data comes from the constructors or FillContent, and the RTF body is loaded lazily from SQLite
 * by RtfId and written back together with the row by commitChanges. InsertAtt loads the text or
 * RTF into a DevExpress RichEditControl and, when a mail is given, runs fixed stages in order.
 * parseMacrosBefore substitutes time, date, clipboard, selection and typed values; INSERT_TEMPLATE
 * references are then expanded; line macros are executed against the mail and removed through
 * processMacroString. parseMacrosAfter finally fills the remaining placeholders with recipients,
 * attachments and subject read back from the mail, and the caller reads the result from the
 * control.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;

using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Core;
using ObroVik.OL;
using ObroVik.AddIns.Common.OL;
using ObroVik.NativeMethods;
using DevExpress.XtraRichEdit.API.Native;
using System.Reflection;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Export.Rtf;
using System.Windows;
using ObroVik.MSO;

using olTemplatePhrases.Classes;

namespace olTemplatePhrases
{
    /// <summary>
    /// Hidden from COM, so COM clients cannot see this type; the class holds one template's fields
    /// and drives macro expansion for it.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class TemplateItem : BaseTemplateItem
    {
        /// <summary>
        /// Cache of the RTF body. An empty value means it is not loaded yet, which RtfText treats
        /// as the signal to query SQLite; the constructor taking rtfText and FillContent fill it
        /// directly.
        /// </summary>
        public string _rtfText = string.Empty;

        /// <summary>
        /// Key of the RTF body row in SQLite. It starts at -1 until a data constructor, FillContent
        /// or the copy constructor sets it, and both RtfText and commitChanges pass it to
        /// SQLiteAccessor.
        /// </summary>
        public long RtfId { get; set; } = -1;
        /// <summary>
        /// The setter only replaces the cache and saves nothing; changes reach the database only
        /// through commitChanges.
        /// </summary>
        internal string RtfText
        {
            get
            {
                // A null or empty cache triggers a query, so a template whose stored RTF is empty
                // is queried again on every read.
                if (string.IsNullOrEmpty(_rtfText))
                {
                    // The query result becomes the cache, so as long as it is non-empty the
                    // database is hit once per instance.
                    _rtfText = SQLiteAccessor.getRtfTemplate(RtfId, info);
                }
                return _rtfText;
            }
            set
            {
                _rtfText = value;
            }
        }
        /// <summary>
        /// Display text of the assigned shortcut. It is written directly by the constructors and
        /// FillContent, and rewritten whenever ShortCutIndex is set.
        /// </summary>
        private string _shortCut = string.Empty; 
        internal string ShortCut
        {
            get
            {
                return _shortCut;
            }
            set
            {
                _shortCut = value;
            }
        }
        private int _imageIndex = -1;
        /// <summary>
        /// Index of the shortcut choice. Setting it also rewrites the shortcut text from a fixed
        /// table. Constructors write the backing field directly, so the table is not applied when
        /// an item is built from stored data.
        /// </summary>
        internal int ShortCutIndex
        {
            get
            {
                return _imageIndex;
            }
            set
            {
                _imageIndex = value;
                // Indexes 2 to 11 give Ctrl+Shift+1 up to Ctrl+Shift+9 and then Ctrl+Shift+0. For
                // example, setting 5 yields Ctrl+Shift+4, and setting 1 or -1 falls to default and
                // clears the text.
                switch (value)
                {
                    case 2:
                        _shortCut = "Ctrl+Shift+1";
                        break;
                    case 3:
                        _shortCut = "Ctrl+Shift+2";
                        break;
                    case 4:
                        _shortCut = "Ctrl+Shift+3";
                        break;
                    case 5:
                        _shortCut = "Ctrl+Shift+4";
                        break;
                    case 6:
                        _shortCut = "Ctrl+Shift+5";
                        break;
                    case 7:
                        _shortCut = "Ctrl+Shift+6";
                        break;
                    case 8:
                        _shortCut = "Ctrl+Shift+7";
                        break;
                    case 9:
                        _shortCut = "Ctrl+Shift+8";
                        break;
                    case 10:
                        _shortCut = "Ctrl+Shift+9";
                        break;
                    case 11:
                        _shortCut = "Ctrl+Shift+0";
                        break;
                    case 12:
                        // Indexes 12 to 15 name mail actions rather than key chords; the strings
                        // shown are what ShortCut then returns.
                        _shortCut = "New mail";
                        break;
                    case 13:
                        _shortCut = "Reply";
                        break;
                    case 14:
                        _shortCut = "Reply to all";
                        break;
                    case 15:
                        _shortCut = "Forward";
                        break;
                    default:
                        _shortCut = string.Empty;
                        break;
                }
            }
        }
        private int _imageIndex2 = -1;
        /// <summary>
        /// Reads 17 when info.Status carries the Favorite flag or the stored value already is 17,
        /// and the stored value otherwise. The setter only stores the value and never touches
        /// info.Status, so a template flagged Favorite still reads 17 after being set to -1.
        /// </summary>
        internal int Favorite
        {
            get
            {
                return (info.Status.HasFlag(TemplateStatus.Favorite) || _imageIndex2 == 17) ? 17 : _imageIndex2;
            }
            set { _imageIndex2 = value; }
        }
        /// <summary>
        /// Last-use time, defaulting to the moment the instance is created; the data constructors
        /// overwrite it with the stored value.
        /// </summary>
        internal DateTime Used { get; set; } = DateTime.Now;
        private int _count;
        /// <summary>
        /// Stored use counter. The data constructors and the copy constructor set it; FillContent
        /// leaves it as it was.
        /// </summary>
        internal int Count
        {
            get
            {
                return _count;
            }
            set
            {
                _count = value;
            }
        }
        internal string SmartTag { get; set; } = string.Empty;
        private Dictionary<string, string> _whatToEnterValues = new Dictionary<string, string>();
        /// <summary>
        /// Answers typed for WHAT_TO_ENTER prompts, keyed by the text in the brackets.
        /// parseMacrosBefore adds a key the first time it meets it and reuses a non-empty answer
        /// afterwards, so the same question is asked once per instance, even across repeated
        /// InsertAtt calls. The copy constructor does not carry these answers over.
        /// </summary>
        internal Dictionary<string, string> WhatToEnterValues
        {
            get
            {
                return _whatToEnterValues;
            }
        }
        /// <summary>
        /// File paths queued by the ATTACHFILE macros during one InsertAtt run. doInsertAttachments
        /// attaches them after all attachment macros have been read, and InsertAtt replaces the
        /// list before each macro run.
        /// </summary>
        private List<string> _attachmentsPath = new List<string>();
        /// <summary>
        /// Leaves every field at its default; RtfId stays -1 until set.
        /// </summary>
        internal TemplateItem() : base() { }
        /// <summary>
        /// Builds a template with its RTF already in hand, so RtfText will not query the database
        /// while that text is non-empty. Tree position and info are not set here. The shortcut
        /// index goes straight to the backing field, so the given shortcut text is kept as is.
        /// </summary>
        internal TemplateItem(Guid id, string name, string text, string smartTag, string shortCut, DateTime created, DateTime used, DateTime modified, int imageIndex, int imageIndex2, int count, string rtfText)
        {
            ID = id;
            Name = name;
            Text = text;
            SmartTag = smartTag;
            _shortCut = shortCut;
            Created = created;
            Used = used;
            Modified = modified;
            _imageIndex = imageIndex;
            _imageIndex2 = imageIndex2;
            _count = count;
            _rtfText = rtfText;
        }
        /// <summary>
        /// Builds a template as read from storage. Only the RTF key is set, so the first RtfText
        /// read fetches the body through info. This constructor also sets the tree position and the
        /// info object that Favorite and RtfText rely on.
        /// </summary>
        internal TemplateItem(Guid id, string name, string text, string smartTag, string shortCut, DateTime created, DateTime used, DateTime modified, int imageIndex, int imageIndex2, int count, long rtfId, long treeId, long parentId, int position, TemplateInfo info)
        {
            ID = id;
            Name = name;
            Text = text;
            SmartTag = smartTag;
            _shortCut = shortCut;
            Created = created;
            Used = used;
            Modified = modified;
            _imageIndex = imageIndex;
            _imageIndex2 = imageIndex2;
            _count = count;
            RtfId = rtfId;
            TreeId = treeId;
            ParentId = parentId;
            Position = position;
            this.info = info;
        }
        /// <summary>
        /// Copies another TemplateItem field by field, including SearchIndex and the tree position.
        /// Any other BaseTemplateItem subtype leaves the new instance at its defaults. The cached
        /// RTF and the WhatToEnterValues answers are not copied, so the copy reloads the RTF from
        /// RtfId on first use.
        /// </summary>
        public TemplateItem(BaseTemplateItem obj)
        {
            if (obj is TemplateItem)
            {
                TemplateItem item = obj as TemplateItem;
                ID = item.ID;
                Name = item.Name;
                Text = item.Text;
                SmartTag = item.SmartTag;
                _shortCut = item._shortCut;
                Created = item.Created;
                Used = item.Used;
                Modified = item.Modified;
                _imageIndex = item._imageIndex;
                _imageIndex2 = item._imageIndex2;
                _count = item._count;
                RtfId = item.RtfId;
                TreeId = item.TreeId;
                ParentId = item.ParentId;
                Position = item.Position;
                info = item.info;
                SearchIndex = item.SearchIndex;
            }
        }

        /// <summary>
        /// Saves nothing when the given info is read-only. Otherwise the RTF is written first
        /// through updateRtf, then the remaining fields through a RawTemplateItem snapshot of this
        /// instance. Reading RtfText here may itself load the body from the database if it was
        /// never fetched.
        /// </summary>
        public void commitChanges(TemplateInfo status)
        {
            if (status.ReadOnly)
                return;
            SQLiteAccessor.updateRtf(RtfId, RtfText, status);
            SQLiteAccessor.updateRow(new RawTemplateItem(this), status);
        }
        /// <summary>
        /// Shows only the name, prefixed with the type label.
        /// </summary>
        public override string ToString()
        {
            return string.Format("TemplateItem:{0}", Name);
        }
        /// <summary>
        /// Refills an existing instance in place with the same values the RTF-bearing constructor
        /// takes, plus RtfId. The counter, tree position, info, SearchIndex and the typed answers
        /// are left untouched.
        /// </summary>
        internal void FillContent(Guid id, string name, string text, string smartTag, string shortCut, DateTime created, DateTime used, DateTime modified, int imageIndex, int imageIndex2, string rtfText, long rtfID)
        {
            this.ID = id;
            Name = name;
            Text = text;
            SmartTag = smartTag;
            _shortCut = shortCut;
            Created = created;
            Used = used;
            Modified = modified;
            _imageIndex = imageIndex;
            _imageIndex2 = imageIndex2;
            _rtfText = rtfText;
            RtfId = rtfID;
        }
        /// <summary>
        /// Вставляет текст шаблона в письмо
        /// </summary>
        internal void InsertAtt(_MailItem mail, string selectedText, RichEditControl control)
        {
            // Each call is logged with the template name; later stages log each macro they handle
            // as well.
            AddinManager.Logger.AddMessage("InsertAtt(" + this.Name + ")");
            // Without a control from the caller a new one is made. ExportFinalParagraphMark.Never
            // keeps a trailing paragraph mark out of its exported RTF, which matters when that RTF
            // is spliced into another document, as nested templates are below.
            if (control == null)
            {
                control = new RichEditControl();
                control.Options.Export.Rtf.ExportFinalParagraphMark = ExportFinalParagraphMark.Never;
            }
            // Plain text is loaded first and then replaced by the RTF body when one exists and
            // Settings.UsePlainText is off, so plain text serves templates without RTF.
            control.Text = Text;
            if (!string.IsNullOrEmpty(RtfText) && !Settings.UsePlainText)
                control.RtfText = RtfText;
            // The test looks at the plain Text. A template with no ~% there skips every macro
            // stage and returns with the control merely filled.
            if (!Text.Contains("~%"))
            {
                AddinManager.Logger.AddMessage("InsertAtt - No macros found !");
                return;
            }
            // A fresh queue for this run keeps paths from an earlier call from being attached
            // again.
            _attachmentsPath = new List<string>();
            // With no mail nothing below runs, and any macros remain in the control unexpanded.
            if (mail != null)
            {
                // теперь его можно изменять с помощью некоторых макросов
                doMacroAction method;
                try
                {
                    // Value macros are substituted first, so their results can appear in the
                    // arguments of line macros handled later, for example a typed WHAT_TO_ENTER
                    // value inside a FILLSUBJECT line.
                    parseMacrosBefore(selectedText, control);
                    // Nested references are expanded before any line macro runs. Each referenced
                    // template runs its own InsertAtt on the same mail, so its line macros act on
                    // the mail there and only its expanded body is spliced in here.
                    if (control.Text.Contains(Macros.INSERT_TEMPLATE))
                    {
                        int pos = control.Text.IndexOf(Macros.INSERT_TEMPLATE);
                        //чтобы избежать циклов, принудительный выход из цикла при достижении 20
                        int countItteration = 0; 
                        while (pos >= 0)
                        {
                            // At most 21 passes run. The counter is checked before each pass and
                            // increased after it, so a template that references itself, directly
                            // or through others, stops after the 21st splice instead of looping
                            // forever.
                            if (countItteration > 20) break;

                            // The name is the text between the first '[' after the macro and the
                            // next ']', and the phrase to replace runs from the macro start
                            // through that ']'. For example, with the macro followed by
                            // [Greeting], nameTemplate is Greeting.
                            int open = control.Text.IndexOf("[", pos);
                            int close = control.Text.IndexOf("]", open + 1);
                            string nameTemplate = control.Text.Substring(open + 1, close - open - 1);
                            // The lookup goes through the control's parent, which must be a
                            // ucMainFormNew for the cast to give a form to search.
                            TemplateItem templ = ((control.Parent as ucMainFormNew).FindTemplateByName(nameTemplate));
                            string phraseToRepl = control.Text.Substring(pos, close - pos + 1);
                            if (templ != null)
                            {
                                // A separate control receives the nested template. It also drops
                                // the final paragraph mark so its exported RTF brings no trailing
                                // mark into this document, and the using block disposes it after
                                // the splice.
                                using (var rtfTemplate = new RichEditControl())
                                {
                                    rtfTemplate.Options.Export.Rtf.ExportFinalParagraphMark = ExportFinalParagraphMark.Never;
                                    // The nested InsertAtt call below runs the whole pipeline on
                                    // the nested text, including recipient and attachment macros
                                    // against the same mail, and leaves its result in rtfTemplate.
                                    AddinManager.Logger.AddMessage(phraseToRepl);
                                    //внутрь этого контрола, засовываем шаблон
                                    templ.InsertAtt(mail, selectedText, rtfTemplate);

                                    control.Document.BeginUpdate();
                                    // Every case-sensitive, whole-word occurrence of the exact
                                    // phrase is removed. The nested body is inserted where it
                                    // stood, as RTF when the nested control produced RTF and as
                                    // plain text otherwise. BeginUpdate and EndUpdate bracket the
                                    // edits as one document update.
                                    DevExpress.XtraRichEdit.API.Native.ISearchResult searchResult = control.Document.StartSearch(phraseToRepl, SearchOptions.CaseSensitive | SearchOptions.WholeWord, SearchDirection.Forward, control.Document.Range);
                                    //приходится делать двойной поиск [INSERT_TEMPLATE] и удаление фразы 

                                    while (searchResult.FindNext())
                                    {
                                        searchResult.Replace(string.Empty);

                                        if (!string.IsNullOrEmpty(rtfTemplate.RtfText))
                                            control.Document.InsertRtfText(searchResult.CurrentResult.Start, rtfTemplate.RtfText);
                                        else
                                            control.Document.InsertText(searchResult.CurrentResult.Start, rtfTemplate.Text);
                                    }
                                    //NOTE: EXIT EDIT MODE
                                    control.Document.EndUpdate();


                                }
                            }
                            else
                            {
                                // An unknown name is logged and its reference deleted, so the next
                                // search moves on to the following reference rather than finding
                                // the same one again.
                                AddinManager.Logger.AddMessage(Macros.INSERT_TEMPLATE + nameTemplate + "] not found!");
                                control.Document.BeginUpdate();
                                DevExpress.XtraRichEdit.API.Native.ISearchResult searchResult = control.Document.StartSearch(phraseToRepl, SearchOptions.CaseSensitive | SearchOptions.WholeWord, SearchDirection.Forward, control.Document.Range);
                                while (searchResult.FindNext())
                                {
                                    searchResult.Replace(string.Empty);

                                    control.Document.InsertRtfText(searchResult.CurrentResult.Start, "");
                                }
                                control.Document.EndUpdate();
                            }
                            // The search restarts from the beginning of the updated text, because
                            // splicing shifts positions and may bring in new references from the
                            // nested body.
                            pos = control.Text.IndexOf(Macros.INSERT_TEMPLATE);
                            countItteration++;
                        }
                    }

                    // Both attachment macros share one action that only queues the argument. The
                    // files are attached in one batch right after, before any subject or recipient
                    // macro runs.
                    method = new doMacroAction(doATTACHFILE);
                    processMacroString(mail, selectedText, Macros.ATTACHFILE, method, control);
                    processMacroString(mail, selectedText, Macros.ATTACHFILE_BY_REF, method, control);
                    doInsertAttachments(mail);

                    // The subject is set before the recipient macros, so a later argument that
                    // uses the nested subject macro already sees the new subject.
                    method = new doMacroAction(doFILLSUBJECT);
                    processMacroString(mail, selectedText, Macros.FILLSUBJECT, method, control);

                    // FILLTO runs before ADDTO, so addresses added by ADDTO survive the
                    // replacement. FILLCC and FILLBCC likewise precede their ADD counterparts.
                    method = new doMacroAction(doFILLTO);
                    processMacroString(mail, selectedText, Macros.FILLTO, method, control);
                    // Reply recipients go to the mail's ReplyRecipients collection, not to its
                    // Recipients, so they do not affect the To, CC or BCC passes.
                    method = new doMacroAction(doSET_REPLY_RECIPIENTS);
                    processMacroString(mail, selectedText, Macros.ADD_REPLY_RECIPIENTS, method, control);

                    method = new doMacroAction(doADDTO);
                    processMacroString(mail, selectedText, Macros.ADDTO, method, control);

                    method = new doMacroAction(doFILLCC);
                    processMacroString(mail, selectedText, Macros.FILLCC, method, control);

                    method = new doMacroAction(doADDCC);
                    processMacroString(mail, selectedText, Macros.ADDCC, method, control);

                    method = new doMacroAction(doFILLBCC);
                    processMacroString(mail, selectedText, Macros.FILLBCC, method, control);

                    method = new doMacroAction(doADDBCC);
                    processMacroString(mail, selectedText, Macros.ADDBCC, method, control);

                    // The receipt and importance actions ignore their argument; only the presence
                    // of the macro line matters. Of the two importance macros, the low one runs
                    // second and wins when both are present.
                    method = new doMacroAction(doREQUEST_READ_RECEIPT);
                    processMacroString(mail, selectedText, Macros.REQUEST_READ_RECEIPT, method, control);

                    method = new doMacroAction(doREQUEST_DELIVERY_RECEIPT);
                    processMacroString(mail, selectedText, Macros.REQUEST_DELIVERY_RECEIPT, method, control);

                    method = new doMacroAction(doSET_HIGH_IMPORTANCE);
                    processMacroString(mail, selectedText, Macros.SET_HIGH_IMPORTANCE, method, control);

                    method = new doMacroAction(doSET_LOW_IMPORTANCE);
                    processMacroString(mail, selectedText, Macros.SET_LOW_IMPORTANCE, method, control);

                    // FROM_ACCOUNT may set SendUsingAccount, or a sender and SentOnBehalfOfName.
                    // BEHALF_OF_NAME runs after it, so an explicit behalf-of line overrides the
                    // name FROM_ACCOUNT chose.
                    method = new doMacroAction(doFROM_ACCOUNT);
                    processMacroString(mail, selectedText, Macros.FROM_ACCOUNT, method, control);

                    method = new doMacroAction(doFILLBehalfOfName);
                    processMacroString(mail, selectedText, Macros.BEHALF_OF_NAME, method, control);

                    // The body format is switched last, after every other property of the mail has
                    // been set.
                    method = new doMacroAction(doSWITCH_TO_HTML);
                    processMacroString(mail, selectedText, Macros.SWITCH_TO_HTML, method, control);

                    // Placeholders that read mail state are filled only now, after every line
                    // macro has changed recipients, subject and attachments, so they show the
                    // final values.
                    parseMacrosAfter(mail, ref control);
                }
                catch (System.Exception ex)
                {
                    // A failure in any stage is logged and swallowed. Edits already made to the
                    // control and the mail stay, and stages after the failing one do not run.
                    AddinManager.Logger.AddException("InsertAtt", ex);
                }
            }
        }
        /// <summary>
        /// Signature of every line macro action: the mail, and the macro's argument after nested
        /// macros have been expanded.
        /// </summary>
        private delegate void doMacroAction(_MailItem mail, string text);

        /// <summary>
        /// Runs one line macro over the whole document. A paragraph counts only when its trimmed
        /// text starts with macroString; the rest of that text is the argument, which is expanded
        /// by processNestedMacro and handed to doAction before the paragraph is deleted. For
        /// example, a paragraph holding the macro immediately followed by Hi passes Hi. A macro
        /// that does not begin its paragraph is left in place.
        /// </summary>
        private static string processMacroString(_MailItem mail, string selectedText, string macroString, doMacroAction doAction, RichEditControl control)
        {
            int i = 0;
            string txt = string.Empty;
            int startpos = -1;
            string processText = string.Empty;

            while (i < control.Document.Paragraphs.Count)
            {
                Paragraph p = control.Document.Paragraphs[i];
                // A range of length 1 holds only the paragraph mark, so empty paragraphs are
                // skipped without reading their text.
                if (p.Range.Length > 1)
                {
                    txt = control.Document.GetText(p.Range).Trim();
                    startpos = txt.IndexOf(macroString);
                    // After a match the index is not advanced, because deleting the paragraph
                    // moves the next one into position i; every other path moves on.
                    if (startpos == 0) // Str found
                    {
                        processText = txt.Remove(startpos, macroString.Length);
                        try
                        {
                            AddinManager.Logger.AddMessage("Macro " + macroString + " " + processText);
                            // с помощью вложенных макросов можно получить значения полей оригинального сообщения:
                            doAction(mail, processNestedMacro(mail, processText));
                        }
                        finally
                        {
                            // Deleting in finally removes the macro line even when the action
                            // throws. The exception still travels on to InsertAtt's catch, which
                            // ends the macro run.
                            control.Document.Delete(p.Range);
                        }
                    }
                    else
                        i++;
                }
                else
                    i++;
            }

            return control.RtfText;
        }

        /// <summary>
        /// Fills macros inside a line macro's argument with the mail's current Subject, To, CC and
        /// BCC, reading each null as an empty string. Values are read at call time, so they reflect
        /// changes made by macro lines processed earlier in InsertAtt.
        /// </summary>
        private static string processNestedMacro(_MailItem mail, string value)
        {
            // с помощью вложенных макросов можно получить значения полей оригинального сообщения:
            int pos = value.IndexOf(Macros.SUBJECT);
            // String.Replace already replaces every occurrence, so one pass per macro is enough,
            // even when the inserted value itself contains the macro text.
            if (pos >= 0)
            {
                value = value.Replace(Macros.SUBJECT, (mail.Subject != null ? mail.Subject : ""));
            }

            pos = value.IndexOf(Macros.TO);
            if (pos >= 0)
            {
                value = value.Replace(Macros.TO, (mail.To != null ? mail.To : ""));
            }

            pos = value.IndexOf(Macros.CC);
            if (pos >= 0)
            {
                value = value.Replace(Macros.CC, (mail.CC != null ? mail.CC : ""));
            }

            pos = value.IndexOf(Macros.BCC);
            if (pos >= 0)
            {
                value = value.Replace(Macros.BCC, (mail.BCC != null ? mail.BCC : ""));
            }

            // ATTACHMENTS becomes the mail's attachment file names joined by a comma and space.
            // With attachments a.txt and b.pdf it becomes a.txt, b.pdf, and with none it becomes
            // empty.
            pos = value.IndexOf(Macros.ATTACHMENTS);
            string attached = "";
            if (pos >= 0 && mail != null)
            {
                Attachments attachments = mail.Attachments;
                if (attachments != null)
                {
                    try
                    {
                        Attachment attach = null;
                        // Outlook collections are indexed from 1 to Count. Each item is released
                        // in its own finally, so a failure while reading one name still frees it.
                        for (int i = 1; i <= attachments.Count; i++)
                        {
                            attach = attachments[i];
                            if (attach != null)
                            {
                                try
                                {
                                    attached = attached + attach.FileName + ", ";
                                }
                                finally
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(attach);
                                }
                            }
                        }

                        // Drops the comma and space appended after the last name.
                        if (attached.Length > 0)
                            attached = attached.Remove(attached.Length - 2);
                    }
                    finally
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(attachments);
                    }
                }
            }

            // The replacement happens even when the mail has no attachments, leaving an empty
            // string in place of the macro.
            if (pos >= 0)
            {
                value = value.Replace(Macros.ATTACHMENTS, attached);
            }

            return value;
        }

        /// <summary>
        /// Switches the body to HTML; the argument is unused. On Outlook 2013 and later the ribbon
        /// command is tried first, and BodyFormat is set directly only if that command did not
        /// execute, with any error from the assignment ignored. Older versions execute the command
        /// bar button found by ID 5564 and release it afterwards.
        /// </summary>
        private static void doSWITCH_TO_HTML(_MailItem mail, string text)
        {
            // A mail already in HTML is left alone, so repeating the macro has no further effect.
            if (mail.BodyFormat == OlBodyFormat.olFormatHTML)
            {
                return;
            }

            if (adxOutlookUtils.Application.appVersion >= OutlookVersion.ol_2013)
            {
                if (!AddinManager.Getinstance().Module.RibbonControlExecute("MessageFormatHtml"))
                {
                    try
                    {
                        mail.BodyFormat = OlBodyFormat.olFormatHTML;
                    }
                    catch
                    {
                    }
                }
            }
            else
            {
                CommandBarControl switchHTMLButton = AddinManager.Getinstance().Module.FindControlObj(Microsoft.Office.Core.MsoControlType.msoControlButton, 5564) as CommandBarControl;
                if (switchHTMLButton != null)
                {
                    try
                    {
                        switchHTMLButton.Execute();
                    }
                    finally
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(switchHTMLButton);
                        switchHTMLButton = null;
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the subject with the argument as given; an empty argument clears it.
        /// </summary>
        private static void doFILLSUBJECT(_MailItem mail, string text)
        {
            mail.Subject = text;
        }

        /// <summary>
        /// An empty argument clears the whole To line through the To property. Otherwise doFILL_
        /// replaces all To recipients with the listed ones.
        /// </summary>
        private static void doFILLTO(_MailItem mail, string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                mail.To = "";
                return;
            }

            doFILL_(mail, text, OlMailRecipientType.olTo);
        }

        /// <summary>
        /// Appends the listed addresses as To recipients. An empty argument does nothing, unlike
        /// FILLTO, which clears.
        /// </summary>
        private static void doADDTO(_MailItem mail, string text)
        {
            if (string.IsNullOrEmpty(text))
                return;

            doADD_(mail, text, OlMailRecipientType.olTo);
        }

        /// <summary>
        /// Same rules as doFILLTO, for the CC line.
        /// </summary>
        private static void doFILLCC(_MailItem mail, string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                mail.CC = "";
                return;
            }

            doFILL_(mail, text, OlMailRecipientType.olCC);
        }

        /// <summary>
        /// An empty argument removes every reply recipient, walking from Count down to 1 so that
        /// removals do not shift indexes still to be visited. Otherwise each semicolon-separated
        /// entry is added as a reply recipient of type To; entries are not trimmed.
        /// </summary>
        private static void doSET_REPLY_RECIPIENTS(_MailItem mail, string text)
        {
            Recipients recipients = mail.ReplyRecipients;
            try
            {
                if (string.IsNullOrEmpty(text))
                {
                    //удаление
                    for (int i = recipients.Count; i >= 1; i--)
                    {
                        Recipient item = recipients[i];
                        recipients.Remove(i);
                    }
                    return;
                }
                // An entry that fails to resolve is removed by the last index, which relies on Add
                // having appended it at the end. A null result from Add ends the method and skips
                // the remaining entries.
                string[] recipientsArr = text.Split(';');
                for (int i = 0; i < recipientsArr.Length; i++)
                {
                    Recipient reply = recipients.Add(recipientsArr[i]);
                    try
                    {
                        if (reply == null)
                            return;
                        reply.Type = (int)OlMailRecipientType.olTo;
                        if (!reply.Resolve())
                            recipients.Remove(recipients.Count);
                    }
                    finally
                    {
                        if (reply != null)
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(reply);
                    }
                }
            }
            finally
            {
                if (recipients != null)
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(recipients);
            }
        }

        /// <summary>
        /// Adds CC recipients; an empty argument is ignored.
        /// </summary>
        private static void doADDCC(_MailItem mail, string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            doADD_(mail, text, OlMailRecipientType.olCC);
        }

        /// <summary>
        /// Same rules as doFILLTO, for BCC.
        /// </summary>
        private static void doFILLBCC(_MailItem mail, string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                mail.BCC = "";
                return;
            }

            doFILL_(mail, text, OlMailRecipientType.olBCC);
        }

        /// <summary>
        /// Replaces the recipients of one type. Those of that type are removed from the end
        /// backwards while the others stay, then each semicolon-separated entry is added with that
        /// type and dropped again if Resolve fails. For example, with To holding A and B and CC
        /// holding C, FILLTO with D;E leaves C and adds D and E.
        /// </summary>
        private static void doFILL_(_MailItem mail, string text, OlMailRecipientType type)
        {
            Recipients recipients = mail.Recipients;
            try
            {
                for (int i = recipients.Count; i >= 1; i--)
                {
                    // Recipient.Type is an int, so the enum is converted before the comparison.
                    if (recipients[i].Type == Convert.ToInt32(type))
                    {
                        recipients.Remove(i);
                    }
                }

                string[] recipientsArr = text.Split(';');
                for (int i = 0; i < recipientsArr.Length; i++)
                {
                    Recipient to = recipients.Add(recipientsArr[i]);
                    try
                    {
                        if (to == null)
                        {
                            return;
                        }
                        to.Type = Convert.ToInt32(type);
                        // The unresolved entry is removed by the last index, on the basis that the
                        // one just added sits at the end of the collection.
                        if (!to.Resolve())
                        {
                            recipients.Remove(recipients.Count);
                        }
                    }
                    finally
                    {
                        if (to != null)
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(to);
                        }
                    }
                }
            }
            finally
            {
                if (recipients != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(recipients);
                }
            }
        }

        /// <summary>
        /// Adds each semicolon-separated entry with the given type without touching existing
        /// recipients, so an address already present is added again. Entries that do not resolve
        /// are removed right away, and a null from Add stops the loop with the rest unadded.
        /// </summary>
        private static void doADD_(_MailItem mail, string text, OlMailRecipientType type)
        {
            Recipients recipients = mail.Recipients;
            try
            {
                string[] recipientsArr = text.Split(';');
                for (int i = 0; i < recipientsArr.Length; i++)
                {
                    Recipient to = recipients.Add(recipientsArr[i]);
                    try
                    {
                        if (to == null)
                        {
                            return;
                        }
                        to.Type = Convert.ToInt32(type);
                        if (!to.Resolve())
                        {
                            recipients.Remove(recipients.Count);
                        }
                    }
                    finally
                    {
                        if (to != null)
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(to);
                        }
                    }
                }
            }
            finally
            {
                if (recipients != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(recipients);
                }
            }
        }

        /// <summary>
        /// BCC counterpart of doADDCC; an empty argument is ignored.
        /// </summary>
        private void doADDBCC(_MailItem mail, string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            doADD_(mail, text, OlMailRecipientType.olBCC);
        }

        /// <summary>
        /// Picks the sending identity that matches the argument. Outlook 2007 and later look for an
        /// account whose SmtpAddress equals the text exactly, case included, and set it as
        /// SendUsingAccount. With no match, Outlook 2010 and later resolve the text as a recipient,
        /// set it as Sender and take SentOnBehalfOfName from its contact's full name or else its
        /// address. Earlier versions only show a not-supported message.
        /// </summary>
        private void doFROM_ACCOUNT(_MailItem mail, string text)
        {
            if (adxOutlookUtils.Application.appVersion >= OutlookVersion.ol_2007)
            {
                NameSpace nameSpace = null;
                object accounts = null;
                object accTarget = null;
                Recipient recipientTarget = null;
                AddressEntry addressEntry = null;
                object contact = null;

                try
                {
                    if (mail != null)
                    {
                        Microsoft.Office.Interop.Outlook._Application application = AddinManager.Getinstance().Module.HostApplication as Microsoft.Office.Interop.Outlook._Application;
                        if (application != null)
                        {
                            nameSpace = application.Session;
                            if (nameSpace != null)
                            {
                                // Accounts, Count, Item, SmtpAddress, SendUsingAccount, GetContact
                                // and Sender are reached by name through reflection, so these
                                // members are bound at run time on the objects the session
                                // returns.
                                accounts = nameSpace.GetType().InvokeMember("Accounts", BindingFlags.GetProperty, null, nameSpace, null);
                                if (accounts != null)
                                {
                                    accTarget = null;
                                    // Each account object is released after its comparison unless
                                    // it matched. The matching one is kept in accTarget and
                                    // released in the outer finally after SendUsingAccount has
                                    // been set.
                                    bool isReleaseObj = true;
                                    object objAcc = null;
                                    int countAcc = (int)accounts.GetType().InvokeMember("Count", BindingFlags.GetProperty, null, accounts, null);
                                    for (int i = 1; i <= countAcc; i++)
                                    {
                                        isReleaseObj = true;
                                        // Accounts is indexed from 1, like other Outlook
                                        // collections.
                                        objAcc = accounts.GetType().InvokeMember("Item", BindingFlags.InvokeMethod, null, accounts, new object[] { i });
                                        if (objAcc != null)
                                        {
                                            try
                                            {
                                                if (string.Compare((string)objAcc.GetType().InvokeMember("SmtpAddress", BindingFlags.GetProperty, null, objAcc, null), text) == 0)
                                                {
                                                    isReleaseObj = false;
                                                    accTarget = objAcc;
                                                    break;
                                                }
                                            }
                                            finally
                                            {
                                                if (isReleaseObj)
                                                {
                                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objAcc);
                                                }
                                            }
                                        }
                                    }

                                    if (accTarget != null)
                                    {
                                        mail.GetType().InvokeMember("SendUsingAccount", BindingFlags.SetProperty, null, mail, new object[] { accTarget });
                                    }
                                    else
                                    {
                                        if (adxOutlookUtils.Application.appVersion >= OutlookVersion.ol_2010)
                                        {
                                            // A name that does not resolve leaves the mail
                                            // unchanged.
                                            recipientTarget = nameSpace.CreateRecipient(text);
                                            if (recipientTarget.Resolve())
                                            {
                                                addressEntry = recipientTarget.AddressEntry;
                                                if (addressEntry != null)
                                                {
                                                    contact = addressEntry.GetType().InvokeMember("GetContact", BindingFlags.InvokeMethod, null, addressEntry, new object[] { });
                                                    if (contact != null)
                                                    {
                                                        // The address entry's contact supplies the display
                                                        // name, and the raw address is used when there is no
                                                        // contact. Sender is set in both cases.
                                                        mail.SentOnBehalfOfName = ((ContactItem)contact).FullName;
                                                    }
                                                    else
                                                    {
                                                        mail.SentOnBehalfOfName = addressEntry.Address;
                                                    }

                                                    mail.GetType().InvokeMember("Sender", BindingFlags.SetProperty, null, mail, new object[] { addressEntry });
                                                }
                                            }
                                        }
                                    }                                    
                                }
                            }
                        }
                    }
                }
                finally
                {
                    // Every COM object taken above is released here, each only if it was obtained,
                    // so an early exit or an exception still frees them.
                    if (nameSpace != null)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(nameSpace);
                    }
                    nameSpace = null;

                    if (accounts != null)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(accounts);
                    }

                    accounts = null;

                    if (accTarget != null)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(accTarget);
                    }

                    accTarget = null;

                    if (recipientTarget != null)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(recipientTarget);
                    }

                    recipientTarget = null;

                    if (addressEntry != null)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(addressEntry);
                    }

                    addressEntry = null;

                    if (contact != null)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(contact);
                    }

                    contact = null;
                }
            }
            else
            {
                ObroVik.AddIns.Common.Messages.ShowInformation(ObroVik.AddIns.olTemplatePhrases.AddinImages.template_phrases, ObroVik.AddIns.olTemplatePhrases.Localization.messages.msgNotSupportMacro, ObroVik.AddIns.olTemplatePhrases.Localization.strings.ProductNameShort);
            }
        }

        /// <summary>
        /// Sets SentOnBehalfOfName to the argument verbatim, so an empty argument sets it empty.
        /// </summary>
        private void doFILLBehalfOfName(_MailItem mail, string text)
        {
            mail.SentOnBehalfOfName = text;
        }

        /// <summary>
        /// Turns the read receipt on. The argument is ignored, and the macro cannot turn the
        /// receipt off.
        /// </summary>
        private void doREQUEST_READ_RECEIPT(_MailItem mail, string text)
        {
            mail.ReadReceiptRequested = true;
        }

        /// <summary>
        /// Turns the delivery report on; the argument is ignored.
        /// </summary>
        private void doREQUEST_DELIVERY_RECEIPT(_MailItem mail, string text)
        {
            mail.OriginatorDeliveryReportRequested = true;
        }

        private void doSET_HIGH_IMPORTANCE(_MailItem mail, string text)
        {
            mail.Importance = OlImportance.olImportanceHigh;
        }

        /// <summary>
        /// Runs after the high-importance action in InsertAtt, so it wins when both macros are
        /// present.
        /// </summary>
        private void doSET_LOW_IMPORTANCE(_MailItem mail, string text)
        {
            mail.Importance = OlImportance.olImportanceLow;
        }

        /// <summary>
        /// Only queues the path. Attaching waits for doInsertAttachments, so a file dialog for a
        /// folder path appears after every attachment macro has been read.
        /// </summary>
        private void doATTACHFILE(_MailItem mail, string text)
        {
            _attachmentsPath.Add(text);
        }

        /// <summary>
        /// Attaches each queued path to the mail as a copy at position 1, after stripping double
        /// quotes so quoted paths work. A path with no file name part, such as a folder ending in a
        /// separator or an empty argument, opens a file dialog that starts in that folder when it
        /// exists. Cancelling the dialog stops the whole batch and skips the summary. Existing
        /// files are attached after the mail is saved, missing ones are reported, and errors are
        /// logged without reaching InsertAtt.
        /// </summary>
        private void doInsertAttachments(_MailItem mailItem)
        {
            Microsoft.Office.Interop.Outlook.Attachments attachments = null;
            FormAttachInfo attachInfoForm = null;
            try
            {
                // The summary form is made only when reports are enabled; with
                // Settings.DontShowAttach set, results go only to the log.
                if (!Settings.DontShowAttach && attachInfoForm == null)
                    attachInfoForm = new FormAttachInfo();

                if (_attachmentsPath == null)
                    return;

                string fileName;
                foreach (string file in _attachmentsPath)
                {
                    fileName = file.Replace("\"", "");

                    if (string.IsNullOrEmpty(Path.GetFileName(fileName))) // onlypath
                    {
                        OpenFileDialog ofDialog = new OpenFileDialog();
                        if (!string.IsNullOrEmpty(fileName))
                        {
                            string dir = Path.GetFullPath(fileName);
                            if (!string.IsNullOrEmpty(dir) && Directory.Exists(dir))
                                ofDialog.InitialDirectory = dir;
                        }

                        // ProcessPaste is raised for the duration of the dialog and lowered again
                        // on both the OK and the cancel path.
                        AddinManager.ProcessPaste = true; // processing Paste not expected here

                        if (ofDialog.ShowDialogEx() == DialogResult.OK)
                            fileName = ofDialog.FileName;
                        else
                        {
                            AddinManager.ProcessPaste = false;
                            return;
                        }

                        AddinManager.ProcessPaste = false; // restore processing Paste
                    }

                    if (File.Exists(fileName))
                    {
                        // The mail is saved before each file is added, once per attached file.
                        mailItem.Save();
                        attachments = mailItem.Attachments;
                        if (attachments != null)
                        {
                            try
                            {
                                attachments.Add
                                    (fileName,
                                        Microsoft.Office.Interop.Outlook.OlAttachmentType.olByValue,
                                        1, Type.Missing);

                                // Successful attachments are listed only when
                                // Settings.ShowOnlyIfAttachFailed is off, while missing files are
                                // listed whenever the form exists.
                                if (attachInfoForm != null && !Settings.ShowOnlyIfAttachFailed)
                                    attachInfoForm.tree.Nodes.Add(fileName + " - Attached!");
                                AddinManager.Logger.AddMessage("Attached " + fileName);
                            }
                            finally
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(attachments);
                            }
                        }
                    }
                    else
                    {
                        if (attachInfoForm != null)
                            attachInfoForm.tree.Nodes.Add(fileName + " - Not found!");

                        AddinManager.Logger.AddMessage("Not found! " + fileName);
                    }
                }

                // The form appears only if at least one line was added, so a batch with nothing to
                // report stays silent.
                if (attachInfoForm != null && !Settings.DontShowAttach && attachInfoForm.tree.Nodes.Count > 0)
                {
                    AddinManager.ProcessPaste = true;
                    attachInfoForm.ShowDialogEx();
                    AddinManager.ProcessPaste = false;
                }
            }
            catch (System.Exception ex)
            {
                AddinManager.Logger.AddException("DoInsertAttachments", ex);
            }
        }

        /// <summary>
        /// Substitutes the value macros throughout the control before any line macro runs: current
        /// time, formatted date, two date forms, clipboard text, the caller's selected text and
        /// user-typed WHAT_TO_ENTER values. Each step works on the text left by the previous ones,
        /// so their order decides what a later search can still see.
        /// </summary>
        private void parseMacrosBefore(string selectedText, RichEditControl control)
        {
            AddinManager.Logger.AddMessage("TemplateItem -> ParseMacrosBefore");
            DocumentRange[] ranges = new DocumentRange[0];
            string dateMacro;
            string toEnter;
            int openBracket;
            int closeBracket;
            string key;
            string answer;
            FormWhatEnter whatToInsertForm;

            //Теперь встречающееся посде '~%TIME' и '~%' не будет заменяться, что аналогично '~%DATE'
            ranges = control.Document.FindAll(Macros.TIME, SearchOptions.None);
            for (int i = 0; i < ranges.Length; i++)
                control.Document.Replace(ranges[i], DateTime.Now.ToLongTimeString());

            var srch = control.Document.StartSearch(Macros.TIME, SearchOptions.CaseSensitive, SearchDirection.Forward, control.Document.Range);
            while (srch.FindNext())
                srch.Replace(DateTime.Now.ToLongTimeString());

            // DATEFMT[format] is replaced with the current moment formatted by the .NET format
            // string inside the brackets; a format of HH:mm gives the hour and minutes. A format
            // that makes ToString throw is logged, and the macro is replaced with an empty string.
            ranges = control.Document.FindAll(new System.Text.RegularExpressions.Regex(@"~%DATEFMT\[([^\]]+)\]"));
            for (int i = 0; i < ranges.Length; i++)
            {
                string currText = control.Document.GetText(ranges[i]);
                openBracket = currText.IndexOf("[");
                closeBracket = currText.IndexOf("]");
                dateMacro = currText.Substring((openBracket + 1), (closeBracket - openBracket - 1));
                try
                {
                    dateMacro = DateTime.Now.ToString(dateMacro);
                }
                catch (System.Exception ex)
                {
                    AddinManager.Logger.AddException("TemplateItem.ParseMacrosBefore -> DateTime.Now.ToString", ex);
                    dateMacro = string.Empty;
                }
                control.Document.Replace(ranges[i], dateMacro);
            }

            // DATE2 becomes day/month/year without zero padding, so day 5 of month 3 gives 5/3/
            // followed by the full year. It is handled before DATE, so its occurrences are already
            // gone when the DATE search runs.
            ranges = control.Document.FindAll(Macros.DATE2, SearchOptions.None);
            for (int i = 0; i < ranges.Length; i++)
            {
                control.Document.Replace(ranges[i], DateTime.Now.Day.ToString() + @"/" + DateTime.Now.Month.ToString() + @"/" + DateTime.Now.Year.ToString());
            }

            // DATE uses the short date pattern of the current culture.
            ranges = control.Document.FindAll(Macros.DATE, SearchOptions.None);
            for (int i = 0; i < ranges.Length; i++)
            {
                control.Document.Replace(ranges[i], DateTime.Now.ToShortDateString());
            }

            // The clipboard is read once per occurrence at substitution time, and a clipboard
            // without text turns the macro into an empty string.
            ranges = control.Document.FindAll(Macros.CLIPBOARD, SearchOptions.None);
            for (int i = 0; i < ranges.Length; i++)
            {
                control.Document.Replace(ranges[i], System.Windows.Forms.Clipboard.GetText());
            }

            // SELECTED becomes the text the caller passed in; nested templates receive the same
            // selectedText.
            ranges = control.Document.FindAll(Macros.SELECTED, SearchOptions.None);
            for (int i = 0; i < ranges.Length; i++)
            {
                control.Document.Replace(ranges[i], selectedText);
            }

            // The result length limit for regex searches is raised before the WHAT_TO_ENTER search
            // below.
            control.Options.Search.RegExResultMaxGuaranteedLength = 8048;

            // The brackets may enclose nothing, so an empty key is possible.
            ranges = control.Document.FindAll(new System.Text.RegularExpressions.Regex(@"~%WHAT_TO_ENTER\[([^\]]*)\]"));

            toEnter = string.Empty;
            key = string.Empty;
            whatToInsertForm = null;
            for (int i = 0; i < ranges.Length; i++)
            {
                string currText = control.Document.GetText(ranges[i]);
                openBracket = currText.IndexOf("[");
                closeBracket = currText.IndexOf("]");
                // The key is the text between the first '[' and the first ']' of the match; for a
                // match ending in [Client name], the key is Client name.
                key = currText.Substring((openBracket + 1), (closeBracket - openBracket - 1));

                answer = string.Empty;

                // A stored non-empty answer is reused without asking. With the key Client name met
                // twice, the first occurrence prompts and stores the answer and the second reuses
                // it. An empty answer is not reused, so the next occurrence with that key prompts
                // again.
                if (_whatToEnterValues.ContainsKey(key))
                {
                    _whatToEnterValues.TryGetValue(key, out answer);
                }

                if (string.IsNullOrEmpty(answer))
                {
                    // Cancelling the prompt substitutes an empty string, and the form is disposed
                    // right after each prompt.
                    whatToInsertForm = new FormWhatEnter(key);
                    if (whatToInsertForm.ShowDialogEx() == DialogResult.OK)
                        answer = whatToInsertForm.Value;
                    else
                        answer = "";

                    if (whatToInsertForm != null)
                    {
                        whatToInsertForm.Dispose();
                        whatToInsertForm = null;
                    }
                }

                control.Document.Replace(ranges[i], answer);
                AddinManager.Logger.AddMessage("Macro ~%WHAT_TO_ENTER: " + answer);
                if (!_whatToEnterValues.ContainsKey(key))
                    _whatToEnterValues.Add(key, answer);
            }
            AddinManager.Logger.AddMessage("TemplateItem -> ParseMacrosBefore ok");
        }

        /// <summary>
        /// Fills placeholders with values read from the mail after the line macros have run:
        /// ATTACHMENTS, TO, the INSERT_RECIPIENT_ family, CC, BCC and SUBJECT. Each group is
        /// skipped while a related line macro is still in the document, such as a FILLTO or ADDTO
        /// that did not start its paragraph and so was left in place by processMacroString. The
        /// control is edited in place.
        /// </summary>
        private static void parseMacrosAfter(_MailItem mail, ref RichEditControl control)
        {
            AddinManager.Logger.AddMessage("TemplateItem -> ParseMacrosAfter");

            DocumentRange[] ranges = new DocumentRange[0];

            // Attachment names are joined the same way as in processNestedMacro, and a null mail
            // turns the placeholders into empty strings.
            if ((control.Document.Text.IndexOf(Macros.ATTACHFILE) < 0) && (control.Document.Text.IndexOf(Macros.ATTACHFILE_BY_REF) < 0))
            {
                ranges = control.Document.FindAll(Macros.ATTACHMENTS, SearchOptions.None);
                if (ranges.Length > 0)
                {
                    string attached = string.Empty;

                    // теперь беремАтачменты не из контрола Ричэдитовского а из того мэйлайтема, с которым работаем при помощи COM интеропа
                    if (mail != null)
                    {
                        Attachments attachments = mail.Attachments;
                        if (attachments != null)
                        {
                            try
                            {
                                Microsoft.Office.Interop.Outlook.Attachment attach = null;
                                for (int i = 1; i <= attachments.Count; i++)
                                {
                                    attach = attachments[i];
                                    if (attach != null)
                                    {
                                        try
                                        {
                                            attached = attached + attach.FileName + ", ";
                                        }
                                        finally
                                        {
                                            System.Runtime.InteropServices.Marshal.ReleaseComObject(attach);
                                        }
                                    }
                                }

                                if (attached.Length > 0)
                                {
                                    attached = attached.Remove(attached.Length - 2);
                                }
                            }
                            finally
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(attachments);
                            }
                        }
                    }

                    for (int i = 0; i < ranges.Length; i++)
                        control.Document.Replace(ranges[i], attached);
                }
            }

            // As in the CC, BCC and INSERT_RECIPIENT_ blocks below, the command bar button found
            // by ID 361 is executed and released before the recipients are read.
            if ((control.Document.Text.IndexOf(Macros.FILLTO) < 0) && (control.Document.Text.IndexOf(Macros.ADDTO) < 0))
            {
                ranges = control.Document.FindAll(Macros.TO, SearchOptions.None);
                if (ranges.Length > 0)
                {
                    string to = string.Empty;

                    // Даем обновиться лэйблу To
                    CommandBarControl _nameControl = AddinManager.Getinstance().Module.FindControlObj(Microsoft.Office.Core.MsoControlType.msoControlButton, 361) as CommandBarControl;
                    if (_nameControl != null)
                    {
                        try
                        {
                            _nameControl.Execute();
                        }
                        finally
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(_nameControl);
                        }
                    }

                    // теперь деремРекипиентов не из контрола Ричэдитовского а прямо из того мэйлайтема, с которым работаем при помощи COM интеропа
                    if (mail != null)
                    {
                        string toStr = string.Empty;

                        Recipients recipients = mail.Recipients;
                        if (recipients != null)
                        {
                            try
                            {
                                // ResolveAll runs before names are read, so each Recipient carries
                                // its resolved Name and Address.
                                recipients.ResolveAll();
                                string sname = string.Empty;
                                Recipient recipient = null;
                                for (int i = 1; i <= recipients.Count; i++)
                                {
                                    recipient = recipients[i];
                                    if (recipient != null)
                                    {
                                        try
                                        {
                                            if (recipient.Type == (int)OlMailRecipientType.olTo)
                                            {
                                                // The display name is cut at the recipient's own
                                                // address written in parentheses, square brackets or
                                                // angle brackets, so a name ending in the address
                                                // inside angle brackets keeps only the trimmed text
                                                // before it. The names of all To recipients are
                                                // joined with a comma and space.
                                                sname = recipient.Name;

                                                if (sname.Contains("(" + recipient.Address + ")"))
                                                    sname = sname.Remove(sname.IndexOf("(" + recipient.Address + ")"));

                                                if (sname.Contains("[" + recipient.Address + "]"))
                                                    sname = sname.Remove(sname.IndexOf("[" + recipient.Address + "]"));

                                                if (sname.Contains("<" + recipient.Address + ">"))
                                                    sname = sname.Remove(sname.IndexOf("<" + recipient.Address + ">"));

                                                if (string.IsNullOrEmpty(toStr))
                                                    toStr = sname.Trim();
                                                else
                                                    toStr = toStr + ", " + sname.Trim();
                                            }
                                        }
                                        finally
                                        {
                                            System.Runtime.InteropServices.Marshal.ReleaseComObject(recipient);
                                        }
                                    }
                                }
                            }
                            finally
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(recipients);
                            }
                        }

                        // When no To recipient yields a name, the mail's To string is used as is;
                        // with a null mail the macros become empty.
                        if (string.IsNullOrEmpty(toStr))
                            to = mail.To;
                        else
                            to = toStr;
                    }
                    AddinManager.Logger.AddMessage("Macro ~%TO: " + to);
                    for (int i = 0; i < ranges.Length; i++)
                        control.Document.Replace(ranges[i], to);
                }
            }

            // Recipient name macros are filled only when no To, CC or BCC line macro remains. Any
            // text starting with the INSERT_RECIPIENT_ prefix triggers the block, but only the
            // FULLNAME, FIRSTNAME and LASTNAME constants are replaced.
            if ((control.Document.Text.IndexOf(Macros.FILLTO) < 0) && (control.Document.Text.IndexOf(Macros.ADDTO) < 0) &&
                (control.Document.Text.IndexOf(Macros.FILLCC) < 0) && (control.Document.Text.IndexOf(Macros.ADDCC) < 0) &&
                (control.Document.Text.IndexOf(Macros.FILLBCC) < 0) && (control.Document.Text.IndexOf(Macros.ADDBCC) < 0))
            {
                ranges = control.Document.FindAll("~%INSERT_RECIPIENT_", SearchOptions.None);
                if (ranges.Length > 0)
                {
                    string recFullName = string.Empty;
                    string recFirstName = string.Empty;
                    string recLastName = string.Empty;

                    // Даем обновиться лэйблу To
                    CommandBarControl _nameControl = AddinManager.Getinstance().Module.FindControlObj(Microsoft.Office.Core.MsoControlType.msoControlButton, 361) as CommandBarControl;
                    if (_nameControl != null)
                    {
                        try
                        {
                            _nameControl.Execute();
                        }
                        finally
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(_nameControl);
                        }
                    }

                    // теперь берем Рекипиентов не из контрола Ричэдитовского а прямо из того мэйлайтема, с которым работаем при помощи COM интеропа
                    if (mail != null)
                    {
                        Recipient recipient = null;
                        Recipients recipients = mail.Recipients;
                        if (recipients != null)
                        {
                            try
                            {
                                recipients.ResolveAll();
                                for (int i = 1; i <= recipients.Count; i++)
                                {
                                    // Both To and CC recipients take part and BCC ones are
                                    // skipped. The continue still passes through the finally that
                                    // releases the recipient.
                                    recipient = recipients[i];

                                    //To AddRecipients may earlier be added as BCC
                                    bool foundInContacts = false;

                                    if (recipient != null)
                                    {
                                        try
                                        {
                                            if (recipient.Type == (int)OlMailRecipientType.olBCC)
                                                continue;

                                            // A recipient is matched against the add-in's contact
                                            // list by any of its three email addresses, the first
                                            // match winning, and its full, first and last names
                                            // are appended comma-separated. For example, a matched
                                            // Ann Lee followed by an unmatched recipient named Bob
                                            // gives Ann Lee, Bob as full name, Ann, Bob as first
                                            // name and Lee as last name.
                                            for (int j = 0; j < AddinManager.Getinstance().ContactArr.Count; j++)
                                            {
                                                if (AddinManager.Getinstance().ContactArr[j].Email1Address == recipient.Address ||
                                                    AddinManager.Getinstance().ContactArr[j].Email2Address == recipient.Address ||
                                                    AddinManager.Getinstance().ContactArr[j].Email3Address == recipient.Address)
                                                {
                                                    foundInContacts = true;

                                                    if (string.IsNullOrEmpty(recFullName))
                                                        recFullName = AddinManager.Getinstance().ContactArr[j].FullName;
                                                    else
                                                        recFullName = recFullName + ", " + AddinManager.Getinstance().ContactArr[j].FullName;

                                                    if (string.IsNullOrEmpty(recFirstName))
                                                        recFirstName = AddinManager.Getinstance().ContactArr[j].FirstName;
                                                    else
                                                        recFirstName = recFirstName + ", " + AddinManager.Getinstance().ContactArr[j].FirstName;

                                                    if (string.IsNullOrEmpty(recLastName))
                                                        recLastName = AddinManager.Getinstance().ContactArr[j].LastName;
                                                    else
                                                        recLastName = recLastName + ", " + AddinManager.Getinstance().ContactArr[j].LastName;

                                                    break;
                                                }
                                            }

                                            // An unmatched recipient contributes its Name to the
                                            // full-name and first-name lists only, and the
                                            // last-name list is left as it is.
                                            if (!foundInContacts)
                                            {
                                                if (string.IsNullOrEmpty(recFullName))
                                                    recFullName = recipient.Name;
                                                else
                                                    recFullName = recFullName + ", " + recipient.Name;

                                                if (string.IsNullOrEmpty(recFirstName))
                                                    recFirstName = recipient.Name;
                                                else
                                                    recFirstName = recFirstName + ", " + recipient.Name;
                                            }
                                        }
                                        finally
                                        {
                                            System.Runtime.InteropServices.Marshal.ReleaseComObject(recipient);
                                        }
                                    }
                                }
                            }
                            finally
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(recipients);
                            }
                        }
                    }

                    // The three lists are built once and written to every occurrence of their
                    // macro; with a null mail all of them are empty.
                    ranges = control.Document.FindAll(Macros.INSERT_RECIPIENT_FULLNAME, SearchOptions.None);
                    for (int i = 0; i < ranges.Length; i++)
                        control.Document.Replace(ranges[i], recFullName);

                    ranges = control.Document.FindAll(Macros.INSERT_RECIPIENT_FIRSTNAME, SearchOptions.None);
                    for (int i = 0; i < ranges.Length; i++)
                        control.Document.Replace(ranges[i], recFirstName);

                    ranges = control.Document.FindAll(Macros.INSERT_RECIPIENT_LASTNAME, SearchOptions.None);
                    for (int i = 0; i < ranges.Length; i++)
                        control.Document.Replace(ranges[i], recLastName);
                }
            }

            // CC follows the same steps as TO but collects recipients of type CC and falls back to
            // the mail's CC string.
            if ((control.Document.Text.IndexOf(Macros.FILLCC) < 0) && (control.Document.Text.IndexOf(Macros.ADDCC) < 0))
            {
                ranges = control.Document.FindAll(Macros.CC, SearchOptions.None);
                if (ranges.Length > 0)
                {
                    string cc = string.Empty;

                    // Даем обновиться лэйблу To
                    CommandBarControl _nameControl = AddinManager.Getinstance().Module.FindControlObj(Microsoft.Office.Core.MsoControlType.msoControlButton, 361) as CommandBarControl;
                    if (_nameControl != null)
                    {
                        try
                        {
                            _nameControl.Execute();
                        }
                        finally
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(_nameControl);
                        }
                    }

                    // теперь деремРекипиентов не из контрола Ричэдитовского а прямо из того мэйлайтема, с которым работаем при помощи COM интеропа
                    if (mail != null)
                    {
                        string ccStr = string.Empty;
                        Recipient recipient = null;
                        Recipients recipients = mail.Recipients;
                        if (recipients != null)
                        {
                            try
                            {
                                recipients.ResolveAll();

                                string email;
                                for (int i = 1; i <= recipients.Count; i++)
                                {
                                    recipient = recipients[i];
                                    if (recipient != null)
                                    {
                                        try
                                        {
                                            if (recipient.Type == (int)OlMailRecipientType.olCC)
                                            {
                                                email = recipient.Name;

                                                if (email.Contains("(" + recipient.Address + ")"))
                                                    email = email.Remove(email.IndexOf("(" + recipient.Address + ")"));

                                                if (email.Contains("[" + recipient.Address + "]"))
                                                    email = email.Remove(email.IndexOf("[" + recipient.Address + "]"));

                                                if (email.Contains("<" + recipient.Address + ">"))
                                                    email = email.Remove(email.IndexOf("<" + recipient.Address + ">"));

                                                if (string.IsNullOrEmpty(ccStr))
                                                    ccStr = email.Trim();
                                                else
                                                    ccStr = ccStr + ", " + email.Trim();
                                            }
                                        }
                                        finally
                                        {
                                            System.Runtime.InteropServices.Marshal.ReleaseComObject(recipient);
                                        }
                                    }
                                }
                            }
                            finally
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(recipients);
                            }
                        }

                        if (string.IsNullOrEmpty(ccStr))
                            cc = mail.CC;
                        else
                            cc = ccStr;
                    }

                    AddinManager.Logger.AddMessage("Macro ~%CC: " + cc);
                    for (int i = 0; i < ranges.Length; i++)
                        control.Document.Replace(ranges[i], cc);
                }
            }

            // BCC follows the same steps for type BCC and falls back to the mail's BCC string.
            if ((control.Document.Text.IndexOf(Macros.FILLBCC) < 0) && (control.Document.Text.IndexOf(Macros.ADDBCC) < 0))
            {
                ranges = control.Document.FindAll(Macros.BCC, SearchOptions.None);
                if (ranges.Length > 0)
                {
                    string bcc = string.Empty;

                    // Даем обновиться лэйблу To
                    CommandBarControl _nameControl = AddinManager.Getinstance().Module.FindControlObj(Microsoft.Office.Core.MsoControlType.msoControlButton, 361) as CommandBarControl;
                    if (_nameControl != null)
                    {
                        try
                        {
                            _nameControl.Execute();
                        }
                        finally
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(_nameControl);
                        }
                    }

                    // теперь деремРекипиентов не из контрола Ричэдитовского а прямо из того мэйлайтема, с которым работаем при помощи COM интеропа
                    if (mail != null)
                    {
                        string bccStr = string.Empty;
                        Recipients recipients = mail.Recipients;
                        if (recipients != null)
                        {
                            try
                            {
                                recipients.ResolveAll();
                                Recipient recipient = null;
                                string email;
                                for (int i = 1; i <= recipients.Count; i++)
                                {
                                    recipient = recipients[i];
                                    if (recipient != null)
                                    {
                                        try
                                        {
                                            if (recipient.Type == (int)OlMailRecipientType.olBCC)
                                            {
                                                email = recipient.Name;

                                                if (email.Contains("(" + recipient.Address + ")"))
                                                    email = email.Remove(email.IndexOf("(" + recipient.Address + ")"));

                                                if (email.Contains("[" + recipient.Address + "]"))
                                                    email = email.Remove(email.IndexOf("[" + recipient.Address + "]"));

                                                if (email.Contains("<" + recipient.Address + ">"))
                                                    email = email.Remove(email.IndexOf("<" + recipient.Address + ">"));

                                                if (string.IsNullOrEmpty(bccStr))
                                                    bccStr = email.Trim();
                                                else
                                                    bccStr = bccStr + ", " + email.Trim();
                                            }
                                        }
                                        finally
                                        {
                                            System.Runtime.InteropServices.Marshal.ReleaseComObject(recipient);
                                        }
                                    }
                                }
                            }
                            finally
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(recipients);
                            }
                        }

                        if (string.IsNullOrEmpty(bccStr))
                            bcc = mail.BCC;
                        else
                            bcc = bccStr;
                    }

                    AddinManager.Logger.AddMessage("Macro ~%BCC: " + bcc);
                    for (int i = 0; i < ranges.Length; i++)
                        control.Document.Replace(ranges[i], bcc);
                }
            }

            // Subject placeholders take the mail's current subject, which already includes any
            // FILLSUBJECT change. The block is skipped while FILLSUBJECT text remains or when
            // there is no mail.
            if (control.Document.Text.IndexOf(Macros.FILLSUBJECT) < 0 && mail != null)
            {
                ranges = control.Document.FindAll(Macros.SUBJECT, SearchOptions.None);
                for (int i = 0; i < ranges.Length; i++)
                {
                    AddinManager.Logger.AddMessage("Macro ~%SUBJECT: " + mail.Subject);
                    control.Document.Replace(ranges[i], mail.Subject);
                }
            }
            AddinManager.Logger.AddMessage("TemplateItem -> ParseMacrosAfter ok");
        }
    }
}
