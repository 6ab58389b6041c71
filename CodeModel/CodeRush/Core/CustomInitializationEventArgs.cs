/*
 * Event data holding one initialization string, set by an internal constructor and then only read.
 */
using System;
using System.Windows.Forms;

namespace DevExpress.CodeRush.Core
{
	public class CustomInitializationEventArgs : EventArgs
	{
		private string _InitStr;
		internal CustomInitializationEventArgs(string initStr)
		{
			_InitStr = initStr;
		}
		public string InitStr { get { return _InitStr; } }
	}
}
