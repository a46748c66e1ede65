/*
 * Value type holding one background colour, read per list row by tests.
 */
using System.Drawing;

namespace startOMSI
{
    struct Status
    {
        public Color background;
    }
}
