/*
 * XML type named EpValeurInt with no members beyond a parameterless constructor.
 */
using System;
using System.Xml.Serialization;

namespace ep_tbt.Registre
{
    [Serializable,XmlType(TypeName = "EpValeurInt")]
    public class EpValeurInt
    {
        public EpValeurInt()
        {
        }
    }
}
