using System;

namespace DevExpress.CodeRush.Core
{
	/// <summary>
	/// How experienced a user a page is meant for, from the least experienced up.
	/// </summary>
	public enum UserLevel
	{
		NewUser
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class UserLevelAttribute : Attribute
	{
		private UserLevel _Level;

		public UserLevelAttribute(UserLevel level)
		{
			_Level = level;
		}
		public UserLevel Level { get { return _Level; } }
	}
}
