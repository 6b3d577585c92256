using System;
using System.Runtime.InteropServices;
using ObroVik.MSO;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace ObroVik.AddIns.Common
{
	/// <summary>
	/// Raised when the user replies to or forwards an item.
	/// </summary>
	public class adxItemActionEventArgs : EventArgs
	{
	}

	/// <summary>
	/// Tells when the user replies, replies to all or forwards, whichever way the command was given
	/// (ribbon, keyboard, menu): it watches the item selected in the explorer and the item of the
	/// active inspector, and raises its events from theirs.
	/// </summary>
	public class adxOutlookEvents
	{
		private static adxOutlookEvents instance;

		private readonly ADXOutlookAppEvents events;
		private Outlook.ItemEvents_10_Event explorerItem;
		private Outlook.ItemEvents_10_Event inspectorItem;

		public event EventHandler<adxItemActionEventArgs> ProcessReply;
		public event EventHandler<adxItemActionEventArgs> ProcessReplyAll;
		public event EventHandler<adxItemActionEventArgs> ProcessForward;

		/// <summary>
		/// Set by Init, null after Dispose.
		/// </summary>
		public static adxOutlookEvents Instance
		{
			get { return instance; }
		}

		/// <summary>
		/// Starts watching the host's events. The item selected in the active explorer at this
		/// point is watched at once.
		/// </summary>
		public static void Init(ADXOutlookAppEvents events, ADXAddinModule module)
		{
			instance = new adxOutlookEvents(events);
			Outlook._Application application = module.HostApplication as Outlook._Application;
			Outlook._Explorer explorer = application != null ? application.ActiveExplorer() : null;
			if (explorer != null)
			{
				instance.events_ExplorerSelectionChange(module, explorer);
				Marshal.ReleaseComObject(explorer);
			}
		}

		/// <summary>
		/// Stops watching and releases the watched items.
		/// </summary>
		public static void Dispose()
		{
			if (instance == null)
				return;
			instance.events.ExplorerSelectionChange -= instance.events_ExplorerSelectionChange;
			instance.events.InspectorActivate -= instance.events_InspectorActivate;
			instance.explorerItem = instance.watch(instance.explorerItem, null);
			instance.inspectorItem = instance.watch(instance.inspectorItem, null);
			instance = null;
		}

		private adxOutlookEvents(ADXOutlookAppEvents events)
		{
			this.events = events;
			events.ExplorerSelectionChange += events_ExplorerSelectionChange;
			events.InspectorActivate += events_InspectorActivate;
		}

		/// <summary>
		/// Only a single selected item is watched; a selection of several items is not replied to
		/// as one.
		/// </summary>
		private void events_ExplorerSelectionChange(object sender, object explorer)
		{
			object item = null;
			Outlook.Selection selection = (explorer as Outlook._Explorer).Selection;
			if (selection.Count == 1)
				item = selection[1];
			Marshal.ReleaseComObject(selection);
			explorerItem = watch(explorerItem, item);
		}

		private void events_InspectorActivate(object sender, object inspector, string folderName)
		{
			inspectorItem = watch(inspectorItem, (inspector as Outlook._Inspector).CurrentItem);
		}

		/// <summary>
		/// Stops watching the old item and releases it, then watches the new one. An item without
		/// reply events (not a mail, meeting, post ...) is released at once.
		/// </summary>
		private Outlook.ItemEvents_10_Event watch(Outlook.ItemEvents_10_Event oldItem, object newItem)
		{
			if (oldItem != null)
			{
				oldItem.Reply -= item_Reply;
				oldItem.ReplyAll -= item_ReplyAll;
				oldItem.Forward -= item_Forward;
				Marshal.ReleaseComObject(oldItem);
			}
			Outlook.ItemEvents_10_Event item = newItem as Outlook.ItemEvents_10_Event;
			if (item != null)
			{
				item.Reply += item_Reply;
				item.ReplyAll += item_ReplyAll;
				item.Forward += item_Forward;
			}
			else if (newItem != null)
				Marshal.ReleaseComObject(newItem);
			return item;
		}

		private void item_Reply(object response, ref bool cancel)
		{
			if (ProcessReply != null)
				ProcessReply(this, new adxItemActionEventArgs());
		}

		private void item_ReplyAll(object response, ref bool cancel)
		{
			if (ProcessReplyAll != null)
				ProcessReplyAll(this, new adxItemActionEventArgs());
		}

		private void item_Forward(object forward, ref bool cancel)
		{
			if (ProcessForward != null)
				ProcessForward(this, new adxItemActionEventArgs());
		}
	}
}
