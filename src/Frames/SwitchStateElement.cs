/*
 * Reads one byte into both a boolean and a state for element Id 9: non-zero means Normal and zero
 * means Reversed. Manipulation is reported for Normal, so it always equals the boolean Value.
 */
using System.Collections.Generic;
using System.Linq;
using Almero.Utils.Time;
using Almero.DSRC.NCore.RTM;
using Newtonsoft.Json;

namespace Frames
{
    internal sealed class SwitchStateElement : IElement
    {
        public override object Value
        {
            get { return _value; }
        }
        public enum SwitchState
        {
            Normal,
            Reversed
        };
        
        private readonly bool _value;
        
        /// <summary>
        /// Set only in the constructor; GetState returns it unchanged.
        /// </summary>
        private SwitchState _state;

        public SwitchState GetState()
        {
            return _state;
        }
        
        public SwitchStateElement(byte value)
        {
            _value = value != 0;
            // Example: byte 5 gives true and Normal, so manipulation is reported. Byte 0 gives
            // false and Reversed, so it is not.
            _state = value != 0 ? SwitchState.Normal : SwitchState.Reversed;
        }

        public SwitchStateElement(IEnumerable<byte> data) : this(data.First())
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
                return GetState() == SwitchState.Normal;
            }
        }

        public override int Id
        {
            get { return 9; }
        }
    }
}
