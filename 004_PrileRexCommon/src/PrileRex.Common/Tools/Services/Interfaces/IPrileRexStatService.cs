/*
 * Contract for sending one ConnectionEvent at a time to the statistics service.
 */
using PrileRex.Common.Models.EventsArgs;
using PrileRex.Common.Models.PrileRexStatApi;

namespace PrileRex.Common.Tools.Services.Interfaces
{
    public interface IPrileRexStatService
    {
        void ReportConnectionEvent(ConnectionEvent connectionEvent);
    }
}
