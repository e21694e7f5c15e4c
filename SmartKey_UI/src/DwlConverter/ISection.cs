/*
 * Section contract: identity and start offset, comparable so section lists can be sorted.
 */
using System;

namespace DwlConverter
{
	public interface ISection : IComparable<ISection>
	{
		Identity Identity
		{
			get;
			set;
		}


		long StartAddress
		{
			get;
			set;
		}
	}
}
