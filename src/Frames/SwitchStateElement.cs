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
        
        private SwitchState _state;

        public SwitchState GetState()
        {
            return _state;
        }
        
        public SwitchStateElement(byte b)
        {
            _value = b != 0;
            _state = b != 0 ? SwitchState.Normal : SwitchState.Reversed;
        }

        public SwitchStateElement(IEnumerable<byte> b) : this(b.First())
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
