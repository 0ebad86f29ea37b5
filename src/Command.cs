/*
 * Pairs a command type with its named string parameters.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Command
{
	public CommandType Type;
	public Dictionary<string, string> Parameters;
}
