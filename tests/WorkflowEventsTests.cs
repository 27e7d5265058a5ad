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

            // The release of the connection point that follows needs a real COM object, which
            // the managed stand-in is not: what it throws is not this test's concern.
            Record.Exception(() => oEvents.InfoImageClick -= oHandler);
            Assert.Equal(new[] { iCookie }, oPoint.Unadvised);
            Assert.Empty(oPoint.Sinks);
        }
    }
}
