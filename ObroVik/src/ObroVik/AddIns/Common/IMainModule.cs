namespace ObroVik.AddIns.Common
{
	/// <summary>
	/// The add-in module as the shared code sees it: the module itself and its host events.
	/// </summary>
	public interface IMainModule
	{
		ObroVik.MSO.ADXOutlookAppEvents GetEvents();

		ObroVik.MSO.ADXAddinModule Instance { get; }
	}
}
