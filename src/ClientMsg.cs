/*
 * Defines the paged and unpaged wrappers for client records and the client record itself, all as
 * Unity-serializable data. PageInfo<T> carries page counters as strings plus a list of items.
 * ClientQueryPage fixes the item type to ClientMsg, and ClientSearchMsg carries only a list.
 * ClientMsg keeps a client's details as strings, and its UpdateList sorts the current values into
 * two lists that callers read afterwards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


[Serializable] public abstract class PageInfo<T>
{
    [SerializeField] private string pageNo;
    [SerializeField] private string pageCount;
    [SerializeField] private string rowCount;
    [SerializeField] private string pageSize;

    /// <summary>
    /// Initialised to an empty list so a page built with new has a usable Data; the setter accepts
    /// any list in its place.
    /// </summary>
    [SerializeField] private List<T> data=new List<T>(); 

    /// <summary>
    /// The counters are raw strings, so a page number of 3 arrives as "3" and must be parsed before
    /// any arithmetic.
    /// </summary>
    public string PageNo
    {
        set { pageNo = value; }
        get { return pageNo; }
    }
    public string PageCount
    {
        set { pageCount = value; }
        get { return pageCount; }
    }
    public string RowCount
    {
        set { rowCount = value; }
        get { return rowCount; }
    }
    public string PageSize
    {
        set { pageSize = value; }
        get { return pageSize; }
    }
    public List<T> Data
    {
        set { data = value; }
        get { return data; }
    }
}

/// <summary>
/// Adds no members; it gives PageInfo a concrete, non-generic type whose items are ClientMsg.
/// </summary>
[Serializable] public class ClientQueryPage : PageInfo<ClientMsg>
{
}

[Serializable] public class ClientSearchMsg
{
    /// <summary>
    /// No initialiser here, unlike PageInfo's data, so on an instance built with new Data is null
    /// until assigned.
    /// </summary>
    [SerializeField] private List<ClientMsg> data; 

    public List<ClientMsg> Data
    {
        set { data = value; }
        get { return data; }
    }
}



/// <summary>
/// Every field is a string, including time, budget and table count, so no format or range is
/// enforced by this class.
/// </summary>
[Serializable] public class ClientMsg
{
    [SerializeField] private string customerName;
    [SerializeField] private string mobileNumber;
    [SerializeField] private string sex;
    [SerializeField] private string location;
    [SerializeField] private string bridegroomName;
    [SerializeField] private string brideName;
    [SerializeField] private string bridegroomMobileNumber;
    [SerializeField] private string brideMobileNumber;
    [SerializeField] private string weddingTime;
    [SerializeField] private string weddingBudget;
    [SerializeField] private string stewardName;
    [SerializeField] private string stewardMobileNumber;
    [SerializeField] private string hobby;
    [SerializeField] private string style;
    [SerializeField] private string tables;
    [SerializeField] private string lobby;
    [SerializeField] private string tablecloth;
    [SerializeField] private string chairCover;
    [SerializeField] private string napkin;
    [SerializeField] private string color;

    [SerializeField] private string id;

    /// <summary>
    /// These lists are private and not marked SerializeField, so Unity's serializer skips them.
    /// They hold only what the last UpdateList call put in and start empty.
    /// </summary>
    List<string> necessaryMsg=new List<string>();
    List<string> unnecessaryMsg=new List<string>();

    /// <summary>
    /// Fills the lists afresh from the current field values, so a form sent again is checked on what
    /// it holds now. Null fields go in as null entries. NecessaryMsg holds 12 entries and
    /// UnnecessaryMsg holds 8. Id is in neither list.
    /// </summary>
    public void UpdateList()
    {
        necessaryMsg.Clear();
        unnecessaryMsg.Clear();
        // Entries follow these Add calls, not the field order above, so index-based readers depend
        // on it. For NecessaryMsg, index 0 is customerName, 8 is mobileNumber, 9 is
        // bridegroomMobileNumber and 11 is stewardMobileNumber.
        necessaryMsg.Add(customerName);
        necessaryMsg.Add(sex);
        necessaryMsg.Add(bridegroomName);
        necessaryMsg.Add(brideName);
        necessaryMsg.Add(weddingTime);
        necessaryMsg.Add(stewardName);
        necessaryMsg.Add(lobby);
        necessaryMsg.Add(color);
        necessaryMsg.Add(mobileNumber);

        // Adds to the two lists are interleaved from here. UnnecessaryMsg ends up as location,
        // weddingBudget, hobby, style, tables, tablecloth, chairCover, napkin, at indices 0 to 7.
        unnecessaryMsg.Add(location);
        necessaryMsg.Add(bridegroomMobileNumber);
        necessaryMsg.Add(brideMobileNumber);
        unnecessaryMsg.Add(weddingBudget);
        necessaryMsg.Add(stewardMobileNumber);
        unnecessaryMsg.Add(hobby);
        unnecessaryMsg.Add(style);
        unnecessaryMsg.Add(tables);
        unnecessaryMsg.Add(tablecloth);
        unnecessaryMsg.Add(chairCover);
        unnecessaryMsg.Add(napkin);
       
    }


    public string CustomerName
    {
        get { return customerName; }
        set { customerName = value; }
    }

    public string MobileNumber
    {
        get { return mobileNumber; }
        set { mobileNumber = value; }
    }

    public string Sex
    {
        get { return sex; }
        set { sex = value; }
    }

    public string Location
    {
        get { return location; }
        set { location = value; }
    }

    public string BridegroomName
    {
        get { return bridegroomName; }
        set { bridegroomName = value; }
    }

    public string BrideName
    {
        get { return brideName; }
        set { brideName = value; }
    }

    public string BridegroomMobileNumber
    {
        get { return bridegroomMobileNumber; }
        set { bridegroomMobileNumber = value; }
    }

    public string BrideMobileNumber
    {
        get { return brideMobileNumber; }
        set { brideMobileNumber = value; }
    }

    public string WeddingTime
    {
        get { return weddingTime; }
        set { weddingTime = value; }
    }

    public string WeddingBudget
    {
        get { return weddingBudget; }
        set { weddingBudget = value; }
    }

    public string StewardName
    {
        get { return stewardName; }
        set { stewardName = value; }
    }

    public string StewardMobileNumber
    {
        get { return stewardMobileNumber; }
        set { stewardMobileNumber = value; }
    }

    public string Hobby
    {
        get { return hobby; }
        set { hobby = value; }
    }

    public string Style
    {
        get { return style; }
        set { style = value; }
    }

    public string Tables
    {
        get { return tables; }
        set { tables = value; }
    }

    public string Lobby
    {
        get { return lobby; }
        set { lobby = value; }
    }

    public string Tablecloth
    {
        get { return tablecloth; }
        set { tablecloth = value; }
    }

    public string ChairCover
    {
        get { return chairCover; }
        set { chairCover = value; }
    }

    public string Napkin
    {
        get { return napkin; }
        set { napkin = value; }
    }

    public string Color
    {
        get { return color; }
        set { color = value; }
    }

    public string Id
    {
        get { return id; }
        set { id = value; }
    }

    /// <summary>
    /// The setter swaps in another list object. A later UpdateList clears and refills that same
    /// object, so a list handed in from outside is overwritten.
    /// </summary>
    public List<string> NecessaryMsg
    {
        get { return necessaryMsg; }
        set { necessaryMsg = value; }
    }

    public List<string> UnnecessaryMsg
    {
        get { return unnecessaryMsg; }
        set { unnecessaryMsg = value; }
    }
}
