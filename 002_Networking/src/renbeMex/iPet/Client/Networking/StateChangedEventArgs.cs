/*
 * Immutable event data pairing the state just entered with the state left. Both are set once in
 * the constructor and exposed read-only.
 */
using System;

namespace renbeMex.iPet.Client.Networking
{
    public class StateChangedEventArgs : EventArgs
    {
        State currentState;
        State priveousState;

        public StateChangedEventArgs(State currentState, State priveousState)
        {
            this.currentState = currentState;
            this.priveousState = priveousState;
        }

        public State CurrentState
        {
            get
            {
                return this.currentState;
            }
        }

        public State PriveousState
        {
            get
            {
                return this.priveousState;
            }
        }
    }
}
