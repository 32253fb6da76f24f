/*
 * Reads one byte into both a boolean and a two-value state for element Id 10: non-zero means
 * Standard and zero means Transition. Manipulation is reported for Standard, so it always matches
 * the boolean Value.
 */
using System.Collections.Generic;
using System.Linq;
using Almero.Utils.Time;
using Almero.DSRC.NCore.RTM;
using Newtonsoft.Json;

namespace Frames
{
    internal sealed class ModeSwitchElement : IElement
    {
        public override object Value
        {
            get { return _value; }
        }
        internal enum ModeState
        {
            Standard,
            Transition
        };
        
        private readonly bool _value;
        
        /// <summary>
        /// Set once in the constructor; nothing in this class changes it afterwards.
        /// </summary>
        private ModeState _state;

        public ModeState GetState()
        {
            return _state;
        }
        
        public ModeSwitchElement(byte value)
        {
            _value = value != 0;
            // Example: byte 1 gives true and Standard, so manipulation is reported. Byte 0 gives
            // false and Transition.
            _state = _value ? ModeState.Standard : ModeState.Transition;
        }

        public ModeSwitchElement(IEnumerable<byte> data) : this(data.First())
        {
        }

        public override string ToString()
        {
            return Value.ToString();
        }

        protected override bool AlmeroManipulationOccured
        {
            get
            {
                return GetState() == ModeState.Standard;
            }
        }

        public override int Id
        {
            get { return 10; }
        }
    }
}
