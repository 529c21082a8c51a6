/*
 * Wraps one legacy configuration attribute and its raw text, and parses that text on each read;
 * text that does not parse reads as zero.
 */
using System;
using NLog;
using PrintManager.Common;

namespace PrintManager.Net35.PMP8Import
{
    public class PM80Configuration
    {
        public string Attribute { get; set; }
        public string Data { get; set; }
        public int IntVal { get { int val; return int.TryParse( Data, out val ) ? val : 0; } }
        public double DoubleVal { get { double val; return double.TryParse( Data, out val ) ? val : 0.0; } }
        /// <summary>
        /// "1" and "-5" give True, but "yes" or "1.5" fail the integer parse, read as 0 and give
        /// False.
        /// </summary>
        public BoolEnum BoolVal { get { return IntVal == 0 ? BoolEnum.False : BoolEnum.True; } }
        public string StringVal { get { return Data; } }
    }
}
