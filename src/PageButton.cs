/*
 * Button subclass that carries a page number.
 */
using UnityEngine;
public class PageButton : Button 
{
    public int Page;
}
