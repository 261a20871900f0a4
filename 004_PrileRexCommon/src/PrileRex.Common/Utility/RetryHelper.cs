using System;
using System.Threading;

namespace PrileRex.Common.Utility
{
    /// <summary>
    /// Repeats an action while it asks to, a given number of times at most.
    /// </summary>
    public class RetryHelper
    {
        private readonly int _delay;

        /// <param name="numberOfAttempts">How many times the action runs at the most.</param>
        /// <param name="delay">Milliseconds to wait between two attempts; none when negative.</param>
        public RetryHelper(int numberOfAttempts, int delay)
        {
            NumberOfAttempts = numberOfAttempts;
            _delay = delay;
        }

        public int NumberOfAttempts { get; private set; }

        /// <summary>
        /// Runs the action with the attempt number (1 first) until it returns false (done) or the attempts run out.
        /// </summary>
        public void TryDoIt(Func<int, bool> action)
        {
            for (var attempt = 1; attempt <= NumberOfAttempts && action(attempt); attempt++)
            {
                if (_delay > 0 && attempt < NumberOfAttempts)
                {
                    Thread.Sleep(_delay);
                }
            }
        }
    }
}
