/*
 * Flag set of pin directions; Input and Output combine to 3, and Auto means no flag.
 */
namespace RENVOTEC.Crawler.API.Model
{
    using System;

    [Flags]
    public enum NodePinDirection
    {
        Auto = 0,
        Input = 1,
        Output = 2
    }
}
