/*
 * Holds one digital ID record: a used flag, a call flag, a receive-group flag, an action byte and
 * a numeric ID, starting unused.
 */
using System;

namespace LanreVel
{
    class DigitalIDExp
    {
        internal int Index { get; set; }
        internal bool UsedFlg { get; set; }
        internal bool CallMode { get; set; }
        internal bool RxGroup { get; set; }
        internal byte IncomAction { get; set; }
        internal int ID { get; set; }

        internal DigitalIDExp()
        {
            this.UsedFlg = false;
        }
    }

}
