using ObroVik.MSO;

namespace ObroVik.AddIns.Common
{
	/// <summary>
	/// The part of the add-in module's work that the add-in's manager does: filling the ribbon
	/// tab and, on hosts without a ribbon, the command bar.
	/// </summary>
	public interface IModule
	{
		void GetRibbonTab(ADXRibbonTab tab);

		void GetCommandBar(ADXOlExplorerCommandBar bar);
	}
}
