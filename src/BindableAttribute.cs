/*
 * Marker attribute with no members; it has meaning only through code that checks for it.
 */
using System;

public class BindableAttribute : Attribute
{
}
