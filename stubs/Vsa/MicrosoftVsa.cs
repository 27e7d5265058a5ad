// Stand-in for Microsoft's script engine interfaces (Microsoft.Vsa): the items, engine and site
// members that the script engine (004) calls. VsaEngine in VsaEngine.cs does the work.
using System;
using System.Reflection;

namespace Microsoft.Vsa
{
    public enum VsaItemType { Reference, AppGlobal, Code }

    public enum VsaItemFlag { None, Module, Class }

    public class VsaException : Exception
    {
        public VsaException(string message) : base(message) { }
    }

    public interface IVsaError
    {
        string Description { get; }
        int Line { get; }
    }

    public interface IVsaItem
    {
        string Name { get; }
    }

    public interface IVsaCodeItem : IVsaItem
    {
        string SourceText { get; set; }
    }

    public interface IVsaGlobalItem : IVsaItem
    {
        string TypeString { get; set; }
    }

    public interface IVsaReferenceItem : IVsaItem
    {
        string AssemblyName { get; set; }
    }

    public interface IVsaItems
    {
        int Count { get; }
        IVsaItem CreateItem(string name, VsaItemType itemType, VsaItemFlag itemFlag);
        void Remove(int index);
    }

    public interface IVsaSite
    {
        bool OnCompilerError(IVsaError error);
        object GetGlobalInstance(string name);
    }

    public abstract class BaseVsaSite : IVsaSite
    {
        public virtual bool OnCompilerError(IVsaError error) { return true; }
        public virtual object GetGlobalInstance(string name) { return null; }
    }

    /// <summary>
    /// The Microsoft.Vsa IVsaEngine also declares members such as IsRunning, IsCompiled and
    /// SaveCompiledState, which this one lacks.
    /// </summary>
    public interface IVsaEngine
    {
        string RootMoniker { get; set; }
        string RootNamespace { get; set; }
        IVsaSite Site { get; set; }
        IVsaItems Items { get; }
        Assembly Assembly { get; }
        void InitNew();
        object GetOption(string name);
        void SetOption(string name, object value);
        bool Compile();
        void Run();
        void Reset();
        void Close();
    }
}
