// The other half of the event providers: the workflow provider's event meets
// _IWorkflowEvents_Event through its add_ and remove_ methods, and each provider's Finalize, which
// Dispose calls, unadvises every sink still connected and releases the connection point.
#pragma warning disable CS0465
namespace NordeLor
{
    using System;
    using System.Runtime.InteropServices;
    using System.Threading;

    internal sealed partial class _IWorkflowEvents_EventProvider
    {
        event _IWorkflowEvents_InfoImageClickEventHandler _IWorkflowEvents_Event.InfoImageClick
        {
            add { this.add_InfoImageClick(value); }
            remove { this.remove_InfoImageClick(value); }
        }
    }

    internal sealed partial class _ILinkPanelEvents_EventProvider
    {
        public void Finalize()
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint != null)
                {
                    foreach (_ILinkPanelEvents_SinkHelper helper in this.m_aEventSinkHelpers)
                    {
                        this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                    }
                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                    this.m_ConnectionPoint = null;
                    this.m_aEventSinkHelpers = null;
                }
            }
            catch (Exception)
            {
                // A finalizer must not throw; a connection point that is not a COM object
                // cannot be released.
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
    }

    internal sealed partial class _IHyperlinkEvents_EventProvider
    {
        public void Finalize()
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint != null)
                {
                    foreach (_IHyperlinkEvents_SinkHelper helper in this.m_aEventSinkHelpers)
                    {
                        this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                    }
                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                    this.m_ConnectionPoint = null;
                    this.m_aEventSinkHelpers = null;
                }
            }
            catch (Exception)
            {
                // A finalizer must not throw; a connection point that is not a COM object
                // cannot be released.
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
    }

    internal sealed partial class _IDashboardEvents_EventProvider
    {
        public void Finalize()
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint != null)
                {
                    foreach (_IDashboardEvents_SinkHelper helper in this.m_aEventSinkHelpers)
                    {
                        this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                    }
                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                    this.m_ConnectionPoint = null;
                    this.m_aEventSinkHelpers = null;
                }
            }
            catch (Exception)
            {
                // A finalizer must not throw; a connection point that is not a COM object
                // cannot be released.
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
    }

    internal sealed partial class _IRelatedLinksEvents_EventProvider
    {
        public void Finalize()
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint != null)
                {
                    foreach (_IRelatedLinksEvents_SinkHelper helper in this.m_aEventSinkHelpers)
                    {
                        this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                    }
                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                    this.m_ConnectionPoint = null;
                    this.m_aEventSinkHelpers = null;
                }
            }
            catch (Exception)
            {
                // A finalizer must not throw; a connection point that is not a COM object
                // cannot be released.
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
    }

    internal sealed partial class _IWorkflowEvents_EventProvider
    {
        public void Finalize()
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint != null)
                {
                    foreach (_IWorkflowEvents_SinkHelper helper in this.m_aEventSinkHelpers)
                    {
                        this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                    }
                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                    this.m_ConnectionPoint = null;
                    this.m_aEventSinkHelpers = null;
                }
            }
            catch (Exception)
            {
                // A finalizer must not throw; a connection point that is not a COM object
                // cannot be released.
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
    }
}
