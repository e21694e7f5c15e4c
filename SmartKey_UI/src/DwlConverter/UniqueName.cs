using System.Collections.Generic;

namespace DwlConverter
{
	/// <summary>
	/// Gives each identity its name followed by a running number, counted per identity value, so
	/// within one conversion (one instance) no name repeats: PRJ1, PRJ2, BIN1, ...
	/// </summary>
	public class UniqueName
	{
		private Dictionary<byte, int> counters = new Dictionary<byte, int>();

		public string GetName(Identity identity)
		{
			int count;
			this.counters.TryGetValue(identity.Value, out count);
			count++;
			this.counters[identity.Value] = count;

			return string.Format("{0}{1}", identity.Name, count);
		}
	}
}
