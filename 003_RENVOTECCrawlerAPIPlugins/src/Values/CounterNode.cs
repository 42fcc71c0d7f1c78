/*
 * Keeps an integer counter that input pins step up, step down or reset, wrapping between Min and
 * Max, and publishes it on the Current output.
 */
using System;
using RENVOTEC.Crawler.API.Model;

using RENVOTEC.Crawler.API.Designers;
using RENVOTEC.Crawler.API.Designers.Controls;
using System.Windows.Forms;
using RENVOTEC.Crawler.API.Plugins.Values.Controls;
using RENVOTEC.Crawler.API.Utils;

namespace RENVOTEC.Crawler.API.Plugins.Values
{
    [NodeInfo("Counter", typeof(CounterNode), Category = "Values")]
    public class CounterNode : Node
    {
        int min, max;
        int curr = 0;

        public CounterNode(Program program) : base (program) {}

		#region Node Properties
        [NodePropertyPin(NodePinDirection.Input, false)]
        public Boolean Up
        {
            // Any write counts as one step, whatever Boolean arrives; at Max the counter wraps to
            // Min, so with Min 0 and Max 2 repeated writes give 1, 2, 0.
            set
            {
                if (curr == Max)
                {
                    curr = Min;
                }
                else
                {
                    curr++;
                }
                // Each change is announced under "Current" so connected pins read the new count.
                NotifyPropertyChange("Current");
                }
        }
        [NodePropertyPin(NodePinDirection.Input, false)]
        public Boolean Down
        {
            // Mirror of Up: at Min it wraps to Max, otherwise it decrements.
            set
            {
                if (curr == Min)
                {
                    curr = Max;
                }
                else
                {
                    curr--;
                }
                NotifyPropertyChange("Current");
            }
        }
        [NodePropertyPin(NodePinDirection.Input, false)]
        public Boolean Reset
        {
            set
            {
                curr = Min;
                NotifyPropertyChange("Current");
            }
        }

        /// <summary>
        /// Min and Max only store the bound; curr keeps its value until the next Up, Down or Reset.
        /// </summary>
        [NodePropertyPin(NodePinDirection.Input, false)]
        public Int32 Min
        {
            get { return min; }
            set { min = value; }
        }
        [NodePropertyPin(NodePinDirection.Input, false)]
        public Int32 Max
        {
            get { return max; }
            set { max = value; }
        }
        [NodePropertyPin(NodePinDirection.Output, false)]
        public Int32 Current
        {
            get
            {
                return curr;
            }
        }
        #endregion
    }
}
