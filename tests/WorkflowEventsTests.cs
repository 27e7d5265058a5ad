using System;
using System.Reflection;
using System.Runtime.InteropServices;
using ControlStandIns;
using NordeLor;
using Xunit;

namespace CalbeTro.Tests
{
    public class WorkflowEventsTests
    {
        [Fact]
        public void SubscribingAdvisesOnceAndTheLastUnsubscribeUnadvisesItsCookie()
        {
            var oControl = new ConnectionPointContainer();
            Type oProvider = typeof(_IWorkflowEvents_Event).GetCustomAttribute<ComEventInterfaceAttribute>().EventProvider;
            var oEvents = (_IWorkflowEvents_Event)Activator.CreateInstance(oProvider, oControl);
            int iCalls = 0;
            _IWorkflowEvents_InfoImageClickEventHandler oHandler = item => iCalls++;

            oEvents.InfoImageClick += oHandler;
            ConnectionPoint oPoint = oControl.Find(typeof(_IWorkflowEvents).GUID);
            int iCookie = Assert.Single(oPoint.Sinks).Key;
            oPoint.Fire<_IWorkflowEvents>(sink => sink.InfoImageClick(null));
            Assert.Equal(1, iCalls);

            // Releasing the connection point needs a real COM object; the stand-in is managed.
            Assert.Throws<ArgumentException>(() => oEvents.InfoImageClick -= oHandler);
            Assert.Equal(new[] { iCookie }, oPoint.Unadvised);
            Assert.Empty(oPoint.Sinks);
        }
    }
}
