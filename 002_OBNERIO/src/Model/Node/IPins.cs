/*
 * Exposes a list of node pins that callers can read or replace wholesale.
 */
using System.Collections.Generic;

namespace RENVOTEC.Crawler.API.Model
{
    public interface IPins
    {
        List<NodePin> Pins { get; set; }
    }
}
