using System;

namespace Briteza.Base.Global
{
    /// <summary>
    /// 错误级别：结束操作、提示信息、提示警告
    /// </summary>
    public enum emErrorCodeLevel
    {
        GLOBAL_RESULT_EXIT,
        GLOBAL_OPEN_INFO,
        GLOBAL_OPEN_WARN
    }

    /// <summary>
    /// An error that the client shows to the user at the level it carries.
    /// </summary>
    public class ITMException : Exception
    {
        public emErrorCodeLevel errorLevel { get; private set; }

        public ITMException(emErrorCodeLevel _errorLevel, string _strMessage)
            : base(_strMessage)
        {
            errorLevel = _errorLevel;
        }
    }
}
