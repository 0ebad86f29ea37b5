/*
 * Holds a list of text keys; no behaviour here.
 */
using UnityEngine;
using System.Collections.Generic;

public class ECTextManager : MonoBehaviour
{
    public List<string> TextKeys;
}
