/*
 * Serializable pair of a product id string and an integer product type.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

[Serializable]
public class Products
{
    public string id;
    public int productType;

    public Products(string id,int type)
    {
        this.id = id;
        this.productType = type;
    }

}
