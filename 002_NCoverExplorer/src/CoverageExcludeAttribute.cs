/*
 * Declares an empty internal attribute that carries no data or behavior.
 */
using System;

internal class CoverageExcludeAttribute : Attribute
{
}
