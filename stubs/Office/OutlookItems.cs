// Stand-in for the Outlook items (Microsoft.Office.Interop.Outlook): mail items of the Outlook host with their
// recipients and attachments, and the address book, in memory. To, CC and BCC are the display names of the
// recipients of each type, and setting one replaces those recipients. Members marked "Host side" are what the
// host needs beyond the add-in's use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Microsoft.Office.Interop.Outlook
{
    /// <summary>
    /// In-memory Outlook mail items, recipients, attachments and address book entries that the host
    /// builds and the add-in reads. Each MailItemClass owns its Recipients and Attachments, and
    /// these collections report edits back through Changed, which raises the item's PropertyChange
    /// event. Recipients resolve against the session's address lists through FindEntry, or become
    /// SMTP entries when the typed text holds an "@". DoReply, DoReplyAll and DoForward build the
    /// new mail with respond(), copy over recipients or attachments, and then raise the matching
    /// event, whose handler can cancel the mail.
    /// </summary>
    public enum OlMailRecipientType
    {
        olTo = 1,
        olCC = 2,
        olBCC = 3
    }

    public enum OlBodyFormat
    {
        olFormatPlain = 1,
        olFormatHTML = 2
    }

    public enum OlEditorType
    {
        olEditorHTML = 2,
        olEditorWord = 4
    }

    public enum OlImportance
    {
        olImportanceLow = 0,
        olImportanceNormal = 1,
        olImportanceHigh = 2
    }

    public enum OlAttachmentType
    {
        olByValue = 1
    }

    public enum OlAddressEntryUserType
    {
        olExchangeUserAddressEntry = 0,
        olSmtpAddressEntry = 30
    }

    public interface _MailItem
    {
        Attachments Attachments { get; }
        string BCC { get; set; }
        OlBodyFormat BodyFormat { get; set; }
        string CC { get; set; }
        string ConversationIndex { get; }
        string EntryID { get; }
        OlImportance Importance { get; set; }
        bool OriginatorDeliveryReportRequested { get; set; }
        bool ReadReceiptRequested { get; set; }
        Recipients Recipients { get; }
        Recipients ReplyRecipients { get; }
        void Save();
        bool Sent { get; }
        string SentOnBehalfOfName { get; set; }
        string Subject { get; set; }
        string To { get; set; }
    }

    public delegate void ItemEvents_10_ReplyEventHandler(object Response, ref bool Cancel);
    public delegate void ItemEvents_10_ReplyAllEventHandler(object Response, ref bool Cancel);
    public delegate void ItemEvents_10_ForwardEventHandler(object Forward, ref bool Cancel);
    public delegate void ItemEvents_10_PropertyChangeEventHandler(string Name);

    /// <summary>The events of an item.</summary>
    public interface ItemEvents_10_Event
    {
        /// <summary>Raised by Reply, ReplyAll and Forward with the new item; Cancel drops it.</summary>
        event ItemEvents_10_ReplyEventHandler Reply;
        event ItemEvents_10_ReplyAllEventHandler ReplyAll;
        event ItemEvents_10_ForwardEventHandler Forward;
        /// <summary>Raised when Subject, To, CC, BCC or Attachments change (the host's fields follow it).</summary>
        event ItemEvents_10_PropertyChangeEventHandler PropertyChange;
    }

    public interface MailItem : _MailItem, ItemEvents_10_Event
    {
    }

    public class MailItemClass : MailItem
    {
        private readonly ApplicationClass application;
        private string subject;

        // Host side: a new, unsaved mail.
        public MailItemClass(ApplicationClass application)
        {
            this.application = application;
            NameSpaceClass session = (NameSpaceClass)application.Session;
            Recipients = new Recipients(this, session);
            ReplyRecipients = new Recipients(null, session);
            Attachments = new Attachments(this);
            BodyFormat = OlBodyFormat.olFormatHTML;
            Importance = OlImportance.olImportanceNormal;
            EntryID = "";
            ConversationIndex = "";
            Body = "";
            FolderName = "";
        }

        public event ItemEvents_10_ReplyEventHandler Reply;
        public event ItemEvents_10_ReplyAllEventHandler ReplyAll;
        public event ItemEvents_10_ForwardEventHandler Forward;
        public event ItemEvents_10_PropertyChangeEventHandler PropertyChange;

        public Attachments Attachments { get; private set; }
        public Recipients Recipients { get; private set; }
        public Recipients ReplyRecipients { get; private set; }
        public OlBodyFormat BodyFormat { get; set; }
        public OlImportance Importance { get; set; }
        public bool OriginatorDeliveryReportRequested { get; set; }
        public bool ReadReceiptRequested { get; set; }
        public string SentOnBehalfOfName { get; set; }
        public string EntryID { get; private set; }
        public string ConversationIndex { get; private set; }
        public bool Sent { get; private set; }
        /// <summary>Set by late binding: the account the mail goes out from.</summary>
        public Account SendUsingAccount { get; set; }
        /// <summary>Set by late binding: the sender shown in From.</summary>
        public AddressEntry Sender { get; set; }

        // Host side: the plain text of the body, the sender of a received mail and the folder the item is in.
        public string Body { get; set; }
        public string SenderName { get; private set; }
        public string SenderEmailAddress { get; private set; }
        public string FolderName { get; private set; }

        public string Subject
        {
            get { return subject; }
            set
            {
                subject = value;
                Changed("Subject");
            }
        }

        public string To
        {
            get { return Recipients.Names(OlMailRecipientType.olTo); }
            set { Recipients.SetNames(OlMailRecipientType.olTo, value); }
        }

        public string CC
        {
            get { return Recipients.Names(OlMailRecipientType.olCC); }
            set { Recipients.SetNames(OlMailRecipientType.olCC, value); }
        }

        public string BCC
        {
            get { return Recipients.Names(OlMailRecipientType.olBCC); }
            set { Recipients.SetNames(OlMailRecipientType.olBCC, value); }
        }

        /// <summary>Read by late binding: the inspector of the item (a new one that is not shown).</summary>
        public Inspector GetInspector
        {
            get
            {
                Inspectors inspectors = application.Inspectors;
                for (int i = 1; i <= inspectors.Count; i++)
                {
                    if (inspectors[i].CurrentItem == this)
                        return inspectors[i];
                }
                System.Windows.Forms.RichTextBox body = new System.Windows.Forms.RichTextBox();
                body.Text = Body;
                return new InspectorClass(application, this, new Word.DocumentClass(body), null, null);
            }
        }

        /// <summary>A new mail is saved to Drafts and gets its EntryID.</summary>
        public void Save()
        {
            if (EntryID.Length == 0)
            {
                EntryID = Guid.NewGuid().ToString("N").ToUpperInvariant();
                FolderName = "Drafts";
            }
        }

        // Host side: the mail goes out; a received mail is delivered to the Inbox.
        public void Send()
        {
            Recipients.ResolveAll();
            Save();
            if (ConversationIndex.Length == 0)
                ConversationIndex = newConversationIndex();
            Sent = true;
            FolderName = "Sent Items";
        }

        public void Deliver(string senderName, string senderAddress)
        {
            SenderName = senderName;
            SenderEmailAddress = senderAddress;
            Send();
            FolderName = "Inbox";
        }

        // Host side: the built-in Reply, Reply all and Forward; null when a handler of the item's event cancels.
        public MailItemClass DoReply()
        {
            MailItemClass reply = replyTo();
            bool cancel = false;
            if (Reply != null)
                Reply(reply, ref cancel);
            return cancel ? null : reply;
        }

        public MailItemClass DoReplyAll()
        {
            MailItemClass reply = replyTo();
            Accounts accounts = ((NameSpaceClass)application.Session).Accounts;
            for (int i = 1; i <= Recipients.Count; i++)
            {
                Recipient recipient = Recipients[i];
                bool own = false;
                for (int j = 1; j <= accounts.Count; j++)
                    own |= string.Equals(accounts.Item(j).SmtpAddress, recipient.Address, StringComparison.OrdinalIgnoreCase);
                if (!own && recipient.Type != (int)OlMailRecipientType.olBCC)
                    reply.Recipients.Add(recipient.Name + " <" + recipient.Address + ">").Type = recipient.Type;
            }
            reply.Recipients.ResolveAll();
            bool cancel = false;
            if (ReplyAll != null)
                ReplyAll(reply, ref cancel);
            return cancel ? null : reply;
        }

        public MailItemClass DoForward()
        {
            MailItemClass forward = respond("FW: ");
            for (int i = 1; i <= Attachments.Count; i++)
                forward.Attachments.Add(Attachments[i]);
            bool cancel = false;
            if (Forward != null)
                Forward(forward, ref cancel);
            return cancel ? null : forward;
        }

        internal void Changed(string name)
        {
            if (PropertyChange != null)
                PropertyChange(name);
        }

        private MailItemClass replyTo()
        {
            MailItemClass reply = respond("RE: ");
            reply.To = SenderName + " <" + SenderEmailAddress + ">";
            reply.Recipients.ResolveAll();
            return reply;
        }

        private MailItemClass respond(string prefix)
        {
            MailItemClass mail = new MailItemClass(application);
            mail.Subject = prefix + Subject;
            mail.ConversationIndex = ConversationIndex + newConversationIndex().Substring(0, 10);
            mail.Body = "\n\n-----Original Message-----\nFrom: " + SenderName + " <" + SenderEmailAddress + ">\nTo: "
                + To + (CC.Length > 0 ? "\nCc: " + CC : "") + "\nSubject: " + Subject + "\n\n" + Body;
            return mail;
        }

        private static string newConversationIndex()
        {
            return BitConverter.ToString(Guid.NewGuid().ToByteArray()).Replace("-", "")
                + DateTime.UtcNow.Ticks.ToString("X12");
        }
    }

    public class Recipients : OneBasedCollection<Recipient>
    {
        private readonly MailItemClass mail;
        private readonly NameSpaceClass session;

        internal Recipients(MailItemClass mail, NameSpaceClass session)
        {
            this.mail = mail;
            this.session = session;
        }

        /// <summary>Adds a To recipient, not yet resolved.</summary>
        public Recipient Add(string Name)
        {
            Recipient recipient = new Recipient(session, Name);
            recipient.Owner = this;
            items.Add(recipient);
            Changed(recipient.Type);
            return recipient;
        }

        /// <summary>1-based.</summary>
        public void Remove(int Index)
        {
            Recipient recipient = items[Index - 1];
            items.RemoveAt(Index - 1);
            recipient.Owner = null;
            Changed(recipient.Type);
        }

        /// <summary>True when every recipient resolves.</summary>
        public bool ResolveAll()
        {
            bool all = true;
            foreach (Recipient recipient in items.ToArray())
                all &= recipient.Resolve();
            return all;
        }

        internal string Names(OlMailRecipientType type)
        {
            return string.Join("; ", items.Where(r => r.Type == (int)type).Select(r => r.Name));
        }

        /// <summary>
        /// Replaces the recipients of the type with the ';' or ',' separated names; a name that a recipient of
        /// the type already shows keeps that recipient (and its resolved address).
        /// </summary>
        internal void SetNames(OlMailRecipientType type, string names)
        {
            List<Recipient> old = items.Where(r => r.Type == (int)type).ToList();
            items.RemoveAll(r => r.Type == (int)type);
            foreach (string name in (names ?? "").Split(';', ','))
            {
                if (name.Trim().Length == 0)
                    continue;
                Recipient recipient = old.FirstOrDefault(r => r.Name == name.Trim());
                if (recipient != null)
                    old.Remove(recipient);
                else
                    recipient = new Recipient(session, name) { Type = (int)type, Owner = this };
                items.Add(recipient);
            }
            Changed((int)type);
        }

        internal void Changed(int type)
        {
            if (mail != null)
                mail.Changed(type == (int)OlMailRecipientType.olCC ? "CC" : type == (int)OlMailRecipientType.olBCC ? "BCC" : "To");
        }
    }

    /// <summary>
    /// A recipient as typed ("Name &lt;address&gt;", an address, or a name). It resolves when it holds an
    /// e-mail address or matches an address book entry by name or address.
    /// </summary>
    public class Recipient
    {
        private readonly NameSpaceClass session;
        private readonly string typed;
        private int type = (int)OlMailRecipientType.olTo;

        internal Recipient(NameSpaceClass session, string name)
        {
            this.session = session;
            typed = (name ?? "").Trim();
            Name = typed;
            Address = "";
        }

        internal Recipients Owner { get; set; }
        public string Name { get; private set; }
        public string Address { get; private set; }
        /// <summary>Null until the recipient resolves.</summary>
        public AddressEntry AddressEntry { get; private set; }

        /// <summary>An OlMailRecipientType value.</summary>
        public int Type
        {
            get { return type; }
            set
            {
                int old = type;
                type = value;
                if (Owner != null)
                {
                    Owner.Changed(old);
                    Owner.Changed(value);
                }
            }
        }

        public bool Resolve()
        {
            if (AddressEntry != null)
                return true;
            string name = typed;
            string address = typed;
            int open = typed.LastIndexOf('<');
            if (open >= 0 && typed.EndsWith(">"))
            {
                name = typed.Substring(0, open).Trim().Trim('"');
                address = typed.Substring(open + 1, typed.Length - open - 2).Trim();
            }
            AddressEntry entry = session.FindEntry(address) ?? session.FindEntry(name);
            if (entry == null && address.Contains("@"))
                entry = new AddressEntry(name.Length > 0 ? name : address, address, OlAddressEntryUserType.olSmtpAddressEntry, null, null);
            if (entry == null)
                return false;
            AddressEntry = entry;
            Name = entry.Name;
            Address = entry.Address;
            if (Owner != null)
                Owner.Changed(type);
            return true;
        }
    }

    public class Attachments : OneBasedCollection<Attachment>
    {
        private readonly MailItemClass mail;

        internal Attachments(MailItemClass mail)
        {
            this.mail = mail;
        }

        /// <summary>Attaches the file (which must exist); the add-in gives no DisplayName, so the file name shows.</summary>
        public Attachment Add(object Source, object Type, object Position, object DisplayName)
        {
            string path = (string)Source;
            // A missing file throws FileNotFoundException here, while Outlook reports a missing
            // file as a COMException.
            if (!File.Exists(path))
                throw new FileNotFoundException("Cannot attach the file.", path);
            // The Type, Position and DisplayName arguments are ignored in this stub, so every
            // attachment is kept under its bare file name.
            return Add(new Attachment(Path.GetFileName(path)));
        }

        internal Attachment Add(Attachment attachment)
        {
            items.Add(attachment);
            mail.Changed("Attachments");
            return attachment;
        }
    }

    public class Attachment
    {
        internal Attachment(string fileName)
        {
            FileName = fileName;
        }

        public string FileName { get; private set; }

        // Host side: the name shown.
        public string DisplayName
        {
            get { return FileName; }
        }
    }

    public class AddressLists : OneBasedCollection<AddressList>
    {
        // Host side.
        public void Add(AddressList list)
        {
            items.Add(list);
        }
    }

    public class AddressList
    {
        // Host side.
        public AddressList(string name)
        {
            Name = name;
            AddressEntries = new AddressEntries();
        }

        public string Name { get; private set; }
        public AddressEntries AddressEntries { get; private set; }
    }

    public class AddressEntries : OneBasedCollection<AddressEntry>
    {
        // Host side.
        public void Add(AddressEntry entry)
        {
            items.Add(entry);
        }
    }

    public class AddressEntry
    {
        private readonly ExchangeUser exchangeUser;
        private readonly ContactItem contact;

        // Host side: an entry, with the directory user or the contact it stands for (or neither).
        public AddressEntry(string name, string address, OlAddressEntryUserType userType, ExchangeUser exchangeUser, ContactItem contact)
        {
            Name = name;
            Address = address;
            AddressEntryUserType = userType;
            this.exchangeUser = exchangeUser;
            this.contact = contact;
            ID = Guid.NewGuid().ToString("N").ToUpperInvariant();
        }

        public string Name { get; private set; }
        public string Address { get; private set; }
        public string ID { get; private set; }
        /// <summary>Read by late binding.</summary>
        public OlAddressEntryUserType AddressEntryUserType { get; private set; }

        /// <summary>Called by late binding.</summary>
        public ExchangeUser GetExchangeUser()
        {
            return exchangeUser;
        }

        /// <summary>Called by late binding.</summary>
        public ContactItem GetContact()
        {
            return contact;
        }
    }

    /// <summary>A directory user (read by late binding).</summary>
    public class ExchangeUser
    {
        // Host side.
        public ExchangeUser(string firstName, string lastName, string primarySmtpAddress)
        {
            FirstName = firstName;
            LastName = lastName;
            Name = (firstName + " " + lastName).Trim();
            PrimarySmtpAddress = primarySmtpAddress;
        }

        public string Name { get; private set; }
        public string FirstName { get; private set; }
        public string LastName { get; private set; }
        public string PrimarySmtpAddress { get; private set; }
    }

    public interface ContactItem
    {
        string EntryID { get; }
        string FullName { get; }
        string FirstName { get; }
        string LastName { get; }
        string Email1Address { get; }
        string Email2Address { get; }
        string Email3Address { get; }
    }

    public class ContactItemClass : ContactItem
    {
        // Host side: a contact with its e-mail addresses (up to three).
        public ContactItemClass(string firstName, string lastName, params string[] emailAddresses)
        {
            EntryID = Guid.NewGuid().ToString("N").ToUpperInvariant();
            FirstName = firstName;
            LastName = lastName;
            FullName = (firstName + " " + lastName).Trim();
            Email1Address = emailAddresses.Length > 0 ? emailAddresses[0] : "";
            Email2Address = emailAddresses.Length > 1 ? emailAddresses[1] : "";
            Email3Address = emailAddresses.Length > 2 ? emailAddresses[2] : "";
        }

        public string EntryID { get; private set; }
        public string FullName { get; private set; }
        public string FirstName { get; private set; }
        public string LastName { get; private set; }
        public string Email1Address { get; private set; }
        public string Email2Address { get; private set; }
        public string Email3Address { get; private set; }
    }
}
