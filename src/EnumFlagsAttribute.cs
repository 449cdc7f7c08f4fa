/*
 * Empty PropertyAttribute marker that carries no data for its drawer.
 */
using UnityEngine;

public class EnumFlagsAttribute : PropertyAttribute
{
}
