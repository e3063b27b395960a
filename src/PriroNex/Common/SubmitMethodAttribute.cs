/*
 * An attribute with no usage limits, carrying an int ProtoID and a bool UpdateTribe.
 */
using System;

namespace PriroNex.Common
{
    public class SubmitMethodAttribute : Attribute
    {
        public int ProtoID;
        public bool UpdateTribe;
    }
}
