using System.Threading;
using Xunit.Runner.InProc.SystemConsole;

namespace ZallaRo.Selrelia.iCount.Tests
{
	/// <summary>
	/// The test exe's start, in place of xunit's generated one: after the run, xunit's runner
	/// queues a check for leftover threads that starts a timer. A pause lets that timer start
	/// before Mono shuts down; caught mid-start by the shutdown, Mono aborts the process.
	/// </summary>
	static class Program
	{
		static int Main(string[] args)
		{
			int result = ConsoleRunner.Run(args).GetAwaiter().GetResult();
			Thread.Sleep(300);
			return result;
		}
	}
}
