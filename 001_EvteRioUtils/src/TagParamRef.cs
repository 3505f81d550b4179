namespace EvteRio.Utils
{
	/// <summary>
	/// Inserts a reference to one of the current member's parameters, which the user picks from a
	/// list box.
	/// </summary>
	internal class TagParamRef : TagTypeParamRef
	{
		private const string cName = "Parameter";
		private const string cFormat = "<paramref name=\"{0}\" />";

		protected override string[] GetParams(IProjectNode member)
		{
			return member.Params;
		}

		protected override string Format
		{
			get { return cFormat; }
		}

		public override string Name
		{
			get { return cName; }
		}
	}
}
