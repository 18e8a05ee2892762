namespace Library
{
	/// <summary>
	/// Asks the owner to show its help file at an anchor ("" = the start of the file).
	/// </summary>
	public delegate void CallbackShowHelpFile(string anchor);
}
