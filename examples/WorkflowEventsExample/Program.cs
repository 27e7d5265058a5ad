// Does what the runtime does for "workflow.InfoImageClick += handler" on the native workflow
// control: creates the event provider that _IWorkflowEvents_Event names, over a connection-point
// container standing in for the control, subscribes, fires the event and unsubscribes.
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using ControlStandIns;
using NordeLor;

static class Program
{
    static void Main()
    {
        var control = new ConnectionPointContainer();
        var provider = typeof(_IWorkflowEvents_Event).GetCustomAttribute<ComEventInterfaceAttribute>().EventProvider;
        var events = (_IWorkflowEvents_Event)Activator.CreateInstance(provider, control);
        Console.WriteLine("Event provider: " + provider.FullName);

        _IWorkflowEvents_InfoImageClickEventHandler handler = item => Console.WriteLine("InfoImageClick handled");
        events.InfoImageClick += handler;
        ConnectionPoint point = control.Find(typeof(_IWorkflowEvents).GUID);
        Console.WriteLine("Sinks advised: {0}", point.Sinks.Count);

        point.Fire<_IWorkflowEvents>(sink => sink.InfoImageClick(null));

        try
        {
            events.InfoImageClick -= handler;
        }
        catch (ArgumentException e)
        {
            Console.WriteLine("Releasing the connection point: {0}: {1}", e.GetType().Name, e.Message);
        }
        Console.WriteLine("Cookies unadvised: {0}; sinks left: {1}", string.Join(", ", point.Unadvised), point.Sinks.Count);
        ((IDisposable)events).Dispose();
    }
}
