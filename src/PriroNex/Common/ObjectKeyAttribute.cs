/*
 * Attribute carrying two flags, PrimaryKey and KeyOfList, both false by default.
 */
using System;
using UnityEngine;
namespace PriroNex.Common
{
    public class ObjectKeyAttribute : Attribute
    {
        public bool PrimaryKey = false;
        public bool KeyOfList = false;
        public ObjectKeyAttribute()
        {
        }
    }
}
