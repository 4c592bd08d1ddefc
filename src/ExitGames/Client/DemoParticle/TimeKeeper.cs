using System;

namespace ExitGames.Client.DemoParticle
{
    /// <summary>
    /// Class used to check, if a timespan has elapsed already.
    /// </summary>
    public class TimeKeeper
    {
        /// <summary>
        /// Counting starts at construction, so ShouldExecute is false for the first interval unless
        /// forced.
        /// </summary>
        private int lastExecutionTime = Environment.TickCount;

        /// <summary>
        /// The constructor of the TimeKeeper class. It set the Execution Interval manually if needed.
        /// </summary>
        /// <param name="interval">Time in milliseconds</param>
        public TimeKeeper(int interval)
        {
            this.IsEnabled = true;
            this.Interval = interval;
        }

        public int Interval { get; set; }

        public bool IsEnabled { get; set; }

        private bool shouldExecute;
        public bool ShouldExecute
        {
            get
            {
                // A forced flag overrides the interval but not IsEnabled. With Interval 100, this
                // becomes true once more than 100 ms have passed and stays true until Reset.
                return this.IsEnabled && (this.shouldExecute || Environment.TickCount - this.lastExecutionTime > this.Interval);
            }
            set
            {
                this.shouldExecute = value;
            }
        }

        /// <summary>
        /// Call after each execution: clears the forced flag and restarts the interval.
        /// </summary>
        public void Reset()
        {
            this.shouldExecute = false;
            this.lastExecutionTime = Environment.TickCount;
        }
    }
}
