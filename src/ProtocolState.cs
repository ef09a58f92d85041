/*
 * Holds the changing state of one protocol exchange: a 75-byte buffer with a write position, a
 * reply flag, wait and retry counters, the current mode and parse stage, and the CommandFrame
 * being filled. The constructor resets everything to idle with no reply expected.
 */
using System;

namespace AliasEditor
{
    internal enum ProtocolMode
    {
        Idle,
        WriteValue
    }

    internal enum ParseState
    {
        None,
        Delay,
        WaitHeader,
        Body
    }

    class ProtocolState
    {
        internal int Position;
        internal byte[] Buffer;
        internal bool ExpectsReply = false;
        internal int WaitTicks;
        internal int RetriesLeft;
        internal ProtocolMode Mode;
        internal ParseState Stage;
        internal CommandFrame Frame;

        internal ProtocolState()
        {
            Buffer = new byte[75];
            Position = 0;
            ExpectsReply = false;
            RetriesLeft = 0;
            Mode = ProtocolMode.Idle;
            WaitTicks = 0;
            Stage = ParseState.None;
            Frame = new CommandFrame();
        }
    }
}
