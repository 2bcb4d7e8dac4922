/*
 * Defines a paged result and the item it carries. HotelSourcePage reuses PageInfo's string page
 * counters and Data list with HotelSourceInfo items. HotelSourceInfo is a flat record of strings
 * with pass-through properties, so any parsing of price, media or links happens in its callers.
 */
using System;
using UnityEngine;

/// <summary>
/// Adds no members; it gives PageInfo a concrete type whose items are HotelSourceInfo.
/// </summary>
[Serializable]
public class HotelSourcePage :PageInfo<HotelSourceInfo>
{
    
}
[Serializable]
public class HotelSourceInfo
{
    [SerializeField]
    string id;
    [SerializeField]
    string name;
    /// <summary>
    /// Both the classify id and its name are stored. Nothing here looks the name up from the id or
    /// keeps the two in step.
    /// </summary>
    [SerializeField]
    string classifyId;
    [SerializeField]
    string classifyName;
    [SerializeField]
    string userName;
    /// <summary>
    /// pictures is a single string, not a list, so how several pictures are packed into it is up to
    /// the producer.
    /// </summary>
    [SerializeField]
    string pictures;
    [SerializeField]
    string video;
    /// <summary>
    /// Price is text, so sums or comparisons need it parsed first.
    /// </summary>
    [SerializeField]
    string price;
    [SerializeField]
    string description;

    public string Id
    {
        set
        {
            id = value;
        }
        get
        {
            return id;
        }
    }
    public string Name
    {
        set
        {
            name = value;
        }
        get
        {
            return name;
        }
    }

    public string ClassifyId
    {
        set
        {
            classifyId = value;
        }
        get
        {
            return classifyId;
        }
    }

    public string ClassifyName
    {
        set
        {
            classifyName = value;
        }
        get
        {
            return classifyName;
        }
    }
    public string UserName
    {
        set
        {
            userName = value;
        }
        get
        {
            return userName;
        }
    }

    public string Pictures
    {
        set
        {
            pictures = value;
        }
        get
        {
            return pictures;
        }
    }

    public string Video
    {
        set
        {
            video = value;
        }
        get
        {
            return video;
        }
    }

    public string Price
    {
        set
        {
            price = value;
        }
        get
        {
            return price;
        }
    }

    public string Description
    {
        set
        {
            description = value;
        }
        get
        {
            return description;
        }
    }
}
