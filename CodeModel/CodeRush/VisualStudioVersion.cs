namespace DevExpress.CodeRush {
	/// <summary>
	/// A version of the host IDE. Each value is the host's major version number, so a host newer
	/// than the named ones still compares in order.
	/// </summary>
	public enum VisualStudioVersion {
		VS2010 = 10
	}
}
