/*
 * Class attribute that attaches one data-type string, kept in an internal field, to a class.
 */
using System;

namespace RENVOTEC.Crawler.API.Model.Meta
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class MetaData : Attribute
    {
        internal string dataType;

        public MetaData(string dataType)
        {
            this.dataType = dataType;
        }
    }
}
