/*
 * Unity PropertyAttribute with no data of its own, usable as a marker on serialized fields.
 */
using UnityEngine;

public class ShowOnlyAttribute : PropertyAttribute 
{
    public ShowOnlyAttribute()
    {
    }
}
