using System;
using System.Runtime.Serialization;
using ClubManagerData;

namespace ClubManagerInterface
{
	/// <summary>
	/// Lets the binary formatter build only what a club data file or an invoice file holds: the
	/// program's own data classes and the framework types they keep. A file naming any other type
	/// is refused before that type is built.
	/// </summary>
	public class ClubDataBinder : SerializationBinder
	{
		private static readonly string[] frameworkTypes = {"System.Collections.ArrayList", "System.Collections.Hashtable",
			"System.DateTime", "System.Drawing.Bitmap"};

		public override Type BindToType(string assemblyName, string typeName)
		{
			Type type = Type.GetType(typeName + ", " + assemblyName);
			if (type != null && (type.Assembly == typeof(ClubData).Assembly || type.Assembly == typeof(ClubDataBinder).Assembly
				|| Array.IndexOf(frameworkTypes, type.FullName) != -1))
				return type;
			throw new SerializationException("Not a type of club data: " + typeName);
		}
	}
}
