/*
 * A Breakable with no behaviour of its own.
 */
using UnityEngine;

public class Window : Breakable 
{
}
