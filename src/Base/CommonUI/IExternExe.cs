namespace Briteza.Base.CommonUI
{
    /// <summary>
    /// 外部操作回调
    /// </summary>
    public delegate void DelegateExternExe(object _obj);

    /// <summary>
    /// A context-menu action that the client program creates, binds and calls.
    /// </summary>
    public interface IExternExe
    {
        event DelegateExternExe Briteza_EventExternExe;

        void DoExternExe(object _obj);
    }
}
