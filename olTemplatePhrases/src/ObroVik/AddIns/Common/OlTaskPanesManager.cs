/*
 * Keeps one lazily created Outlook forms manager for the add-in and hands out form collection
 * items keyed by form class name. GetInstance creates the shared instance, and its FormsManager
 * property builds the manager on first use from the current add-in module, priming non-public
 * state by reflection. GetItem finds or adds an item for a form type, ShowTaskPane shows or hides
 * that item's first form instance, and the static Dispose deletes all forms and releases the
 * manager. The public static entry points swallow exceptions and return null instead.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

using Outlook = Microsoft.Office.Interop.Outlook;
using ObroVik.MSO;
using ObroVik.OL;

namespace ObroVik.AddIns.Common
{
	[ComVisible(false)]
	public class OlTaskPanesManager
	{
		private ADXOlFormsManager formsManager;
		/// <summary>
		/// Created by GetInstance on the first request and reused after that; Dispose releases only
		/// the manager, not this instance.
		/// </summary>
		protected static OlTaskPanesManager instance;
		private ADXAddinModule module;
		private ADXAddinModule Module
		{
			get
			{
				if (module == null)
				{
					module = ADXAddinModule.CurrentInstance;
				}
				return module;
			}
		}
		/// <summary>
		/// Returns null while no add-in module is available; otherwise the manager is built once
		/// and then cached.
		/// </summary>
		internal ADXOlFormsManager FormsManager
		{
			get
			{
				if (Module != null && formsManager == null)
				{
					formsManager = new ADXOlFormsManager(Module.GetContainer());
					formsManager.SetOwner(Module);
					formsManager.VisualStyle = ADXOlVisualStyle.Outlook;
					// Sets the manager's non-public currentViewID field to -1 through reflection,
					// so the field name has to match the ObroVik build that is referenced.
					formsManager.GetType().InvokeMember("currentViewID", BindingFlags.Instance | BindingFlags.SetField | BindingFlags.NonPublic, null, formsManager, new object[] { -1 });

					// forced to init OutlookHook property before Items on creating!
					if (formsManager.GetProperty("OutlookHook") == null)
					{
						formsManager.InvokeMethod("DoAddinInitialize", this, null);
					}
				}
				return formsManager;
			}
		}
		private void DisposeInternal()
		{
			if (formsManager != null)
			{
				try
				{
					// DeleteAllForms is a non-public method reached by reflection and runs before
					// Dispose; any exception from either call is swallowed.
					formsManager.GetType().InvokeMember("DeleteAllForms", BindingFlags.Instance | BindingFlags.InvokeMethod | BindingFlags.NonPublic, null, formsManager, new object[] {  });
					formsManager.Dispose();
					formsManager = null;
				}
				catch (Exception)
				{ }
			}
		}
		public static void Dispose()
		{
			if (instance != null)
			{
				instance.DisposeInternal();
			}
		}
		internal static OlTaskPanesManager GetInstance()
		{
			if (instance == null)
			{
				instance = new OlTaskPanesManager();
			}
			return instance;
		}
		/// <summary>
		/// Only the first form instance is used, and a form that is already active is left as it is
		/// whether visibility is true or false. An instance that is not an ADXOlForm can only be
		/// activated, never hidden.
		/// </summary>
		internal static void ShowTaskPane(ADXOlFormsCollectionItem item, bool visibility)
		{
			if (item != null)
			{
				ADXOlForm outlookForm = item.FormInstances(0) as ADXOlForm;
				if (outlookForm != null)
				{
					if (!outlookForm.Active)
					{
						if (visibility)
						{
							outlookForm.Show();
							outlookForm.Activate();
						}
						else
						{
							outlookForm.Hide();
						}
					}
				}
				else if (visibility && item.FormInstances(0) != null)
				{
					item.FormInstances(0).Activate();
				}
			}
		}
		/// <summary>
		/// The first item whose FormClassName equals formType.FullName is reused. So two calls with
		/// the same type return the same item, and InitItem runs only on the first call, when the
		/// item is created. Any exception yields null.
		/// </summary>
		private ADXOlFormsCollectionItem GetItemInternal(Type formType, Action<ADXOlFormsCollectionItem> InitItem)
		{
			try
			{
				ADXOlFormsCollectionItem newItem = null;
				foreach (ADXOlFormsCollectionItem currentItem in FormsManager.Items)
				{
					if (currentItem.FormClassName == formType.FullName)
					{
						newItem = currentItem;
						break;
					}
				}
				if (newItem == null)
				{
					newItem = FormsManager.Items.Add(new ADXOlFormsCollectionItem(module.GetContainer()));
					newItem.SetField("formClassName", formType.FullName);
                    if (InitItem != null)
                    {
                        InitItem(newItem);
                    }
				}
				return newItem;
			}
			catch (Exception)
			{ }
			return null;
		}
		public static ADXOlFormsCollectionItem GetItem(Type formType, Action<ADXOlFormsCollectionItem> InitItem)
		{
			try
			{
				return GetInstance().GetItemInternal(formType, InitItem);
			}
			catch (Exception)
			{ }
			return null;
		}
		public static ADXOlFormsManager GetFormsManager()
		{
			try
			{
				return GetInstance().FormsManager;
			}
			catch (Exception)
			{ }
			return null;
		}
	}

    [ComVisible(false)]
    static class Extensions
    {
        public static void SetField(this object obj, string fieldName, object value)
        {
            obj.GetType().GetField(fieldName, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(obj, value);
        }
        public static object GetField(this object obj, string fieldName)
        {
            return obj.GetType().GetField(fieldName, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(obj);
        }
        public static object GetProperty(this object obj, string propertyName)
        {
            return obj.GetType().GetProperty(propertyName, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(obj, null);
        }
        public static void SetProperty(this object obj, string propertyName, object value)
        {
            obj.GetType().GetProperty(propertyName, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(obj, value, null);
        }
        public static object InvokeMethod(this object obj, string methodName, params object[] args)
        {
            return obj.GetType().InvokeMember(methodName, BindingFlags.Instance | BindingFlags.InvokeMethod | BindingFlags.NonPublic, null, obj, args);
        }
    }
}
