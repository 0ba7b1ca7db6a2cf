namespace DCWpaSupplicantLib {
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface: new WpaAdapter() creates a WpaAdapterClass.
    /// </summary>
    [ComImport()]
    [Guid("DFE0D9C6-4CE2-4580-8337-61A2D5A53760")]
    [CoClass(typeof(WpaAdapterClass))]
    public interface WpaAdapter : IWpaAdapter {
    }
}
