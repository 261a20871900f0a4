/*
 * Resolves a host name, or takes a list of addresses, then pings every address in parallel and
 * returns the successful replies collected before the first success cancels the wait. Both
 * GetFastestIP overloads reset the static bag and cts and hand off to the matching PingAll, which
 * starts one task per address. Each task that gets a Success reply adds it to bag and cancels cts.
 * Failures are logged through VsLogger and produce an empty list.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading;
using System.Threading.Tasks;
using PrileRex.Common.Tools.Wel;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using System.Collections.Concurrent;

namespace PrileRex.Common.Utility
{
    /// <summary>
    /// This class gets all IPs of host and then pings them separately and returns fastest ip address.
    /// </summary>
    public static class DNSLookup
    {
        private static ConcurrentBag<PingReply> bag;

        /// <summary>
        /// The first successful ping cancels this token, which stops the wait in PingAll; a new one
        /// is created before each lookup.
        /// </summary>
        private static CancellationTokenSource cts;

        /// <summary>
        ///     gets all IPs of host and then pings them separately and returns fastest ip address.
        /// </summary>
        /// <param name="host"></param>
        /// <returns></returns>
        public static List<PingReply> GetFastestIP(string host)
        {
            bag = new ConcurrentBag<PingReply>();
            cts = new CancellationTokenSource();
            // Stays empty if resolving or pinging throws, so callers get an empty list rather than
            // an exception.
            var result = new List<PingReply>();
            try
            {
                // PingAll uses cts without creating it, so cts must be set up on the lines above
                // before this call.
                result = PingAll(Dns.GetHostEntry(host));
            }
            catch (Exception exception)
            {
                VsLogger.Error(exception.Message);
            }
            return result;
        }

        /// <summary>
        ///     pings the given IPs separately and returns fastest ip address.
        /// </summary>
        /// <param name="addresses"></param>
        /// <returns></returns>
        public static List<PingReply> GetFastestIP(List<string> addresses)
        {
            bag = new ConcurrentBag<PingReply>();
            cts = new CancellationTokenSource();
            var result = new List<PingReply>();
            try
            {
                result = PingAll(addresses);
            }
            catch (Exception exception)
            {
                VsLogger.Error(exception.Message);
            }
            return result;
        }

        private static void SaveToVerboseLog(string host, List<PingReply> pingreply)
        {
            var sb = new StringBuilder();
            sb.Append(string.Format("PingResult {0}\n", host));
            foreach (var r in pingreply)
            {
                sb.Append(string.Format("{0} : {1}ms\n", r.Address, r.RoundtripTime));
            }
            VsLogger.Information(sb.ToString());
        }

        private static List<PingReply> PingAll(IPHostEntry entry)
        {
            bag = new ConcurrentBag<PingReply>();
            var tasks = new List<Task>();

            foreach (var ipAddress in entry.AddressList)
            {
                tasks.Add(new Task(() =>
                {
                    var ping = new Ping();
                    // Send blocks this task until a reply arrives or the timeout passes; only
                    // Success replies are kept.
                    var reply = ping.Send(ipAddress);
                    if (reply.Status == IPStatus.Success)
                    {
                        bag.Add(reply);
                        // The first success cancels the shared token, which ends the WaitAll below
                        // early.
                        cts.Cancel();
                    }
                }, cts.Token));
            }
            var options = new ParallelOptions { CancellationToken = cts.Token };
            Parallel.ForEach(tasks, options, item =>
            {
                item.Start();
            });
            try
            {
                // WaitAll returns when every task finishes, or throws OperationCanceledException
                // once cts is cancelled, and the empty catch turns that into a normal return. For
                // example, replies at 20 ms and 35 ms usually yield just the 20 ms reply.
                Task.WaitAll(tasks.ToArray(), cts.Token);
            }
            catch (Exception)
            {
            }

            // ToList takes a snapshot, so replies that arrive later are not in the result; an
            // empty address list gives an empty result.
            return bag.ToList();
        }

        private static List<PingReply> PingAll(List<string> addresses)
        {
            bag = new ConcurrentBag<PingReply>();
            var tasks = new List<Task>();
            foreach (var address in addresses)
            {
                tasks.Add(new Task(() =>
                {
                    var ping = new Ping();
                    var reply = ping.Send(address);
                    if (reply.Status == IPStatus.Success)
                    {
                        bag.Add(reply);
                        cts.Cancel();
                    }
                }, cts.Token));
            }
            var options = new ParallelOptions { CancellationToken = cts.Token };
            Parallel.ForEach(tasks, options, item =>
            {
                item.Start();
            });
            try
            {
                Task.WaitAll(tasks.ToArray(), cts.Token);
            }
            catch (Exception)
            {
            }

            return bag.ToList();
        }
    }
}
