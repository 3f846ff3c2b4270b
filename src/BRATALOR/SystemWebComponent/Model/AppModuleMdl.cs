using System;

namespace BRATALOR.SystemWebComponent.Model
{
    /// <summary>
    /// A module the user may use (WebSessionState.UserModuleList).
    /// </summary>
    [Serializable]
    public class AppModuleMdl
    {
    }
}
