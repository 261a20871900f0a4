/*
 * Runs a command named by a file path and raises an event for subscription changes.
 */
using System;
using PrileRex.Common.Models.Command;
using PrileRex.Common.Models.EventsArgs;

namespace PrileRex.Common.Tools.Services.Interfaces
{
    public interface ICommandService
    {
        event EventHandler<GenericEventArgs<VsCommand>> OnSubscriptionChanged;

        void Execute(string filePath);
    }
}
