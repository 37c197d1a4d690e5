// Stand-in for the sheet importer's ExposePropertyAttribute: it only marks the properties that the
// importer's editor shows, so it is empty here.
using System;

[AttributeUsage(AttributeTargets.Property)]
public class ExposePropertyAttribute : Attribute
{
}
