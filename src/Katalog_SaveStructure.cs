/*
 * Describes the catalog XML: StoreApp holds a productList array of product records, which
 * XmlSerializer fills from their public fields. The ISerializable members are empty.
 */
using UnityEngine;
using System.Runtime.Serialization;
using System;

[Serializable]
public class Katalog_SaveStructure : ISerializable
{
    public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
    {
    }

    [Serializable]
    public class StoreApp: ISerializable
    {
        public product[]		productList;

        /// <summary>
        /// textField01 is matched against _Product_Name and productNews separates news entries.
        /// productDate is compared with saved dates, iconId names the cached image file, and
        /// iconLink is appended to IMAGE_URL.
        /// </summary>
        public struct product {
            public string       textField01;
            public string       textField02;
            public string       textField03;
            public bool         productNews;
            public string       productDate;
            public string       productLink;
            public string       iconId;
            public string       iconLink;
        }

        /// <summary>
        /// XmlSerializer needs this parameterless constructor to create the object.
        /// </summary>
        public StoreApp(){}
        
        public StoreApp(SerializationInfo info, StreamingContext ctxt)
        {
        }
        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
        }
    }
}
