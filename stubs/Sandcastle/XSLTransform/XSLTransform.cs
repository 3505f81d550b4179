// Stand-in for Sandcastle's XSLTransform.exe (Sandcastle exists only on Windows): applies the
// transform named by /xsl: to the input file, with the /arg:name=value parameters, into /out:.
// Usage: XSLTransform input.xml /xsl:transform.xsl /out:output.xml [/arg:name=value ...]
using System;
using System.Xml;
using System.Xml.Xsl;

static class XSLTransform
{
	static int Main(string[] args)
	{
		string input = null, transform = null, output = null;
		XsltArgumentList arguments = new XsltArgumentList();
		foreach (string argument in args)
		{
			string value;
			if ((value = ToolPath.Option(argument, "xsl")) != null)
				transform = ToolPath.Local(value);
			else if ((value = ToolPath.Option(argument, "out")) != null)
				output = ToolPath.Local(value);
			else if ((value = ToolPath.Option(argument, "arg")) != null)
			{
				int equals = value.IndexOf('=');
				arguments.AddParam(value.Substring(0, equals), "", value.Substring(equals + 1));
			}
			else
				input = ToolPath.Local(argument);
		}
		if (input == null || transform == null || output == null)
		{
			Console.Error.WriteLine("Usage: XSLTransform input /xsl:transform /out:output [/arg:name=value]");
			return 1;
		}
		Console.WriteLine("Transforming " + input + " with " + transform);
		XslCompiledTransform xslt = new XslCompiledTransform();
		xslt.Load(transform, XsltSettings.TrustedXslt, new XmlUrlResolver());
		using (XmlWriter writer = XmlWriter.Create(output, xslt.OutputSettings))
			xslt.Transform(input, arguments, writer);
		return 0;
	}
}
