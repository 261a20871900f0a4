/*
 * Contract for app-wide state: machine suspend and lock flags, critical-issue and
 * subscription-expiry events, registration, and central exception handling.
 */
using System;
using PrileRex.Common.Models.ApiServer.Results;
using PrileRex.Common.Models.EventsArgs;
using PrileRex.Common.Utility;

namespace PrileRex.Common.Tools.Services.Interfaces
{
    public interface IAppStateService
    {
        event EventHandler<GenericEventArgs<VsException>> OnAppCriticalIssue;

        event EventHandler<GenericEventArgs<Subscription>> OnSubscribeExpired;

        bool IsMachineSuspend { get; }

        bool IsMachineLocked { get; }

        /// <summary>
        /// The only settable flag; the other two are read-only here.
        /// </summary>
        bool IsMachineInConnectedSuspendMode { get; set; }

        void RegisterService();

        void UnregisterService();

        void HandleException(Exception ex);
    }
}
