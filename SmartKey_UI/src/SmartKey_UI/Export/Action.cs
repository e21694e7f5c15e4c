/*
 * Parameterless, void-returning delegate type declared in the Export namespace.
 */
#region Using directives

using System;

#endregion

namespace SmartKey_UI.Export
{
	public delegate void Action();
}
