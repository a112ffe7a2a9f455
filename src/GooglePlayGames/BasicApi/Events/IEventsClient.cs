/*
 * Events client contract: fetches for all events or one id answer asynchronously with a
 * ResponseStatus callback, and IncrementEvent adds unsigned steps.
 */
using GooglePlayGames.BasicApi;
using System.Collections.Generic;

namespace GooglePlayGames.BasicApi.Events
{

    public interface IEventsClient
    {
        void FetchAllEvents(DataSource source, System.Action<ResponseStatus, List<IEvent>> callback);
        void FetchEvent(DataSource source, string eventId, System.Action<ResponseStatus, IEvent> callback);
        void IncrementEvent(string eventId, uint stepsToIncrement);
    }
}
