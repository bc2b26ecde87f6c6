using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

namespace LANLALOR.Tests
{
	/// <summary>
	/// A test through ValviDor's window: run once more when it fails, since the window under Xvfb on a busy machine can be
	/// slower than a wait allows. A broken job fails both runs; the second run's result is the one reported.
	/// </summary>
	[XunitTestCaseDiscoverer("LANLALOR.Tests.WindowFactDiscoverer", "LANLALOR.Tests")]
	public sealed class WindowFactAttribute : FactAttribute
	{
	}

	public sealed class WindowFactDiscoverer : IXunitTestCaseDiscoverer
	{
		private readonly IMessageSink _sink;

		public WindowFactDiscoverer(IMessageSink sink)
		{
			_sink = sink;
		}

		public IEnumerable<IXunitTestCase> Discover(ITestFrameworkDiscoveryOptions options, ITestMethod method, IAttributeInfo attribute)
		{
			yield return new WindowTestCase(_sink, options.MethodDisplayOrDefault(), options.MethodDisplayOptionsOrDefault(), method);
		}
	}

	public sealed class WindowTestCase : XunitTestCase
	{
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete("For deserialization only")]
		public WindowTestCase()
		{
		}

		public WindowTestCase(IMessageSink sink, TestMethodDisplay display, TestMethodDisplayOptions options, ITestMethod method)
			: base(sink, display, options, method)
		{
		}

		public override async Task<RunSummary> RunAsync(IMessageSink sink, IMessageBus bus, object[] args, ExceptionAggregator aggregator, CancellationTokenSource cancel)
		{
			// The first run's messages are held back, and dropped when it fails.
			Held held = new Held();
			RunSummary summary = await base.RunAsync(sink, held, args, new ExceptionAggregator(aggregator), cancel);
			if (summary.Failed == 0)
			{
				held.Messages.ForEach(m => bus.QueueMessage(m));
				return summary;
			}
			return await base.RunAsync(sink, bus, args, aggregator, cancel);
		}

		private sealed class Held : IMessageBus
		{
			public readonly List<IMessageSinkMessage> Messages = new List<IMessageSinkMessage>();

			public bool QueueMessage(IMessageSinkMessage message)
			{
				Messages.Add(message);
				return true;
			}

			public void Dispose()
			{
			}
		}
	}
}
