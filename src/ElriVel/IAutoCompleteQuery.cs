using Bloomberg.OfficeTools.DataModel;

namespace ElriVel
{
    public delegate void AutoCompleteResultsEvent(string[] results);

    public delegate void AutoCompleteErrorEvent(string error);

    /// <summary>
    /// Security autocomplete: a query is answered through one of the two events.
    /// </summary>
    public interface IAutoCompleteQuery
    {
        event AutoCompleteResultsEvent AutoCompleteResultsEventHandler;

        event AutoCompleteErrorEvent AutoCompleteErrorEventHandler;

        UniqueId SendNewQuery(string security);

        void CancelQuery(UniqueId uniqueId);
    }
}
