/*
 * Holds a car's id, scene object, price and purchased flag. Each value is exposed through a
 * read-write property with no validation.
 */
using UnityEngine;

public class classCotxe
{
    int id;
    GameObject coche;
    int preu;
    bool comprat;
    /// <summary>
    /// Stores the four values as given, so nothing stops a null car object from being kept.
    /// </summary>
    public classCotxe(int id, GameObject coche, int preu, bool comprat)
    {
        this.id = id;
        this.coche = coche;
        this.preu = preu;
        this.comprat = comprat;
    }
    public int getsetId
    {
        get
        {
            return id;
        }
        set
        {
            id = value;
        }
    }
    public int getsetPreu
    {
        get
        {
            return preu;
        }
        set
        {
            preu = value;
        }
    }
    public GameObject getsetCoche
    {
        get
        {
            return coche;
        }
        set
        {
            coche = value;
        }
    }
    public bool getsetComprat
    {
        get
        {
            return comprat;
        }
        set
        {
            comprat = value;
        }
    }
}
