/*
 * Declares two events a notification source raises: one carries a server message's data, the other
 * signals a profile reset.
 */
using System;
using PrileRex.Common.Models.ApiServer.Results;
using PrileRex.Common.Models.EventsArgs;

namespace PrileRex.Common.Tools.Services.Interfaces
{
    public interface IServerNotificationsService
    {
        event EventHandler<GenericEventArgs<MessageData>> OnServerNotification;

        event EventHandler OnResetProfile;
    }
}
