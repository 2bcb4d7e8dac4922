using System;

/// <summary>
/// The editor menu's category data, saved with it. WorkMenu keeps one; nothing fills or reads it.
/// </summary>
[Serializable]
public class CategoryDataAll
{
}
