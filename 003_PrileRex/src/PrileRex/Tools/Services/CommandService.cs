/*
 * Reads a command file from disk, deserializes it from XML into a VsCommand, and raises
 * OnSubscriptionChanged when the command's type is Subscribe. Execute is the single entry point.
 * It delegates to TryParseCommandFile, which swallows read and parse errors and reports them only
 * through the logger and a false return. Subscribers are invoked on a thread-pool thread rather
 * than on the caller's thread.
 */
using System;
using System.IO;
using System.Threading;
using PrileRex.Common;
using PrileRex.Common.Models.Command;
using PrileRex.Common.Models.EventsArgs;
using PrileRex.Common.Tools.Services;
using PrileRex.Common.Tools.Services.Interfaces;
using PrileRex.Common.Tools.Attributes;
using PrileRex.Common.Tools.Wel;
using PrileRex.Common.Utility;

namespace PrileRex.Tools.Services
{
    [VsService(typeof(ICommandService), typeof(CommandService))]
    public class CommandService : ICommandService
    {
        private CommandService()
        {
        }

        #region ICommandService

        public event EventHandler<GenericEventArgs<VsCommand>> OnSubscriptionChanged;
        

        private void FireSubscriptionChanged(VsCommand data)
        {
            if (OnSubscriptionChanged != null)
            {
                try
                {
                    // Handlers run later on a pool thread, so the catch below only covers queueing
                    // the work item and does not see exceptions thrown inside a handler.
                    ThreadPool.QueueUserWorkItem(state =>
                                {
                                    OnSubscriptionChanged(this, new GenericEventArgs<VsCommand>(data));
                                });
                }
                catch (Exception e)
                {
                    VsLogger.Warning("CommandService.FireSubscriptionChanged: {0}", e);
                }
            }
        }

        public void Execute(string filePath)
        {
            VsCommand command;
            // Missing, too-short or unparsable files all end here, and no event is raised.
            if (!TryParseCommandFile(filePath, out command))
                return;

            if (command.Type == VsCommandType.Subscribe)
            {
                FireSubscriptionChanged(command);
            }
        }

        #endregion

        private bool TryParseCommandFile(string filePath, out VsCommand command)
        {
            command = null;
            if (File.Exists(filePath))
            {
                try
                {
                    byte[] data;
                    using (var fs = File.OpenRead(filePath))
                    {
                        data = new byte[fs.Length];
                        fs.Read(data, 0, data.Length);
                    }

                    // Files of 10 bytes or fewer are not parsed, so command stays null and the
                    // method returns false.
                    if (data.Length > 10)
                    {
                        command = VsSerializer.FromXml<VsCommand>(data);
                    }
                }
                catch (Exception e)
                {
                    VsLogger.Error("Error to parse vpn shield command: {0}", e);
                }
            }

            return command != null;
        }

    }
}
