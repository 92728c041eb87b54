using System;
using System.IO;
using Xunit;

// The engine stand-in is static, as the engine is on the phone: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Capture
{
	// What the given steps print on the console.
	public static string Printed(Action steps)
	{
		TextWriter console = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		try { steps(); }
		finally { Console.SetOut(console); }
		return output.ToString();
	}
}
