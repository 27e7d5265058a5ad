// The other half of the event providers: the workflow provider's event meets
// _IWorkflowEvents_Event through its add_ and remove_ methods, and each provider's Release, which
// Dispose and the finalizer call, unadvises every sink still connected and releases the connection
// point.
namespace NordeLor
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Threading;

    internal sealed partial class _IWorkflowEvents_EventProvider
    {
        event _IWorkflowEvents_InfoImageClickEventHandler _IWorkflowEvents_Event.InfoImageClick
        {
            add { this.add_InfoImageClick(value); }
            remove { this.remove_InfoImageClick(value); }
        }
    }

    internal static class EventProviderRelease
    {
        /// <summary>
        /// Unadvises each sink by its cookie and releases the connection point, under the
        /// provider's lock; both fields are then cleared.
        /// </summary>
        public static void Release(object provider, ref IConnectionPoint point, ref ArrayList helpers, Func<object, int> cookie)
        {
            Monitor.Enter(provider);
            try
            {
                if (point != null)
                {
                    foreach (object helper in helpers)
                    {
                        point.Unadvise(cookie(helper));
                    }
                    Marshal.ReleaseComObject(point);
                    point = null;
                    helpers = null;
                }
            }
            catch (Exception)
            {
                // A finalizer must not throw; a connection point that is not a COM object
                // cannot be released.
            }
            finally
            {
                Monitor.Exit(provider);
            }
        }
    }

    internal sealed partial class _ILinkPanelEvents_EventProvider
    {
        ~_ILinkPanelEvents_EventProvider()
        {
            Release();
        }

        private void Release()
        {
            EventProviderRelease.Release(this, ref this.m_ConnectionPoint, ref this.m_aEventSinkHelpers, helper => ((_ILinkPanelEvents_SinkHelper)helper).m_dwCookie);
        }
    }

    internal sealed partial class _IHyperlinkEvents_EventProvider
    {
        ~_IHyperlinkEvents_EventProvider()
        {
            Release();
        }

        private void Release()
        {
            EventProviderRelease.Release(this, ref this.m_ConnectionPoint, ref this.m_aEventSinkHelpers, helper => ((_IHyperlinkEvents_SinkHelper)helper).m_dwCookie);
        }
    }

    internal sealed partial class _IDashboardEvents_EventProvider
    {
        ~_IDashboardEvents_EventProvider()
        {
            Release();
        }

        private void Release()
        {
            EventProviderRelease.Release(this, ref this.m_ConnectionPoint, ref this.m_aEventSinkHelpers, helper => ((_IDashboardEvents_SinkHelper)helper).m_dwCookie);
        }
    }

    internal sealed partial class _IRelatedLinksEvents_EventProvider
    {
        ~_IRelatedLinksEvents_EventProvider()
        {
            Release();
        }

        private void Release()
        {
            EventProviderRelease.Release(this, ref this.m_ConnectionPoint, ref this.m_aEventSinkHelpers, helper => ((_IRelatedLinksEvents_SinkHelper)helper).m_dwCookie);
        }
    }

    internal sealed partial class _IWorkflowEvents_EventProvider
    {
        ~_IWorkflowEvents_EventProvider()
        {
            Release();
        }

        private void Release()
        {
            EventProviderRelease.Release(this, ref this.m_ConnectionPoint, ref this.m_aEventSinkHelpers, helper => ((_IWorkflowEvents_SinkHelper)helper).m_dwCookie);
        }
    }
}
