// Stand-in for the desktop platform's COM type library CalbeTroPlatformInterfaces: the interfaces
// the parts implement and call, with the members they use.
using System;
using System.Collections;

namespace CalbeTroPlatformInterfaces
{
    public enum DALRONOOperationType
    {
        DALRONO_OP_InvokeCommand = 0, _dalrono_op_InvokeCommand = 0,
        DALRONO_OP_ActivatedApplication = 1, _dalrono_op_ActivatedApplication = 1,
        DALRONO_OP_DeactivatedApplication = 2, _dalrono_op_DeactivatedApplication = 2,
        DALRONO_OP_ActivatedDocument = 3, _dalrono_op_ActivatedDocument = 3
    }

    public struct tagSBDMSG
    {
        public IntPtr hWnd;
        public uint message;
        public uint wParam;
        public int lParam;
        public int lResult;
    }

    public interface ISBDAttributes : IEnumerable
    {
        object this[string Name] { get; }
        int Count { get; }
        void Remove(string Name);
        void Clear();
        void Add(string Name, ref object Value);
    }

    public interface ISBDAttributes2 : ISBDAttributes
    {
        string[] Keys { get; }
    }

    public interface ISBDServiceSite
    {
        ISBDService GetService(Guid Identifier);
    }

    public interface ISBDServiceProvider
    {
        ISBDService GetService(Guid Identifier);
    }

    public interface ISBDService
    {
        Guid Identifier { get; }
        string Name { get; }
        ISBDServiceSite Site { get; set; }
        void Startup();
        void Shutdown();
    }

    public interface ISBDComponent
    {
        ISBDAttributes Attributes { get; }
    }

    public interface ISBDApplicationSite
    {
        ISBDService GetService(Guid Identifier);
    }

    public interface ISBDApplication
    {
        Guid Identifier { get; }
        string Name { get; }
        ISBDAttributes Attributes { get; }
        void Startup();
        void Shutdown();
        ISBDService GetService(Guid Identifier);
        ISBDApplicationSite Site { get; set; }
        void OnActivate(ISBDApplication Previous);
        void OnDeactivate(ISBDApplication Next);
        bool PreTranslateMessage(ref tagSBDMSG message);
        object InvokeCommand(CalbeTroPlatformUIInterfaces.ISBDCommand Command, ISBDAttributes Attributes);
    }

    public interface ISBDApplicationUpdateDetailsService : ISBDService
    {
        new ISBDServiceSite Site { get; set; }
        void GetUpdateDetails(ISBDAttributes Attributes);
    }

    public interface ISBDOperationNotify
    {
        void OnOperationInvoked(DALRONOOperationType Type, object Source, ISBDAttributes Arguments);
    }

    public interface ISBDSupportsOperationNotify
    {
        void Add(ISBDOperationNotify Notify);
        void Remove(ISBDOperationNotify Notify);
    }

    public interface ISBDContextDependentService
    {
        ISBDService Attach(object Component);
        void Detach(object Component, ISBDService Service);
        void RegisterAttributes(ISBDApplication oApplication, ISBDAttributes2 oAttributes);
    }

    public interface ISBDSharedDataService : ISBDService
    {
        object GetValue(string strKey);
        void SetValue(string strKey, ref object oValue);
        string[] GetKeys();
    }

    public interface ISBDSharedDataService2 : ISBDSharedDataService { }

    public interface ISBDConfigAddIn
    {
        int Handle { get; }
        void Save();
        void Load();
        string Help { get; }
        string Name { get; }
        bool Enabled { get; set; }
    }
}
