using LanreVel;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LanreVel.Tests
{
    /// <summary>
    /// Registers a fresh shared DataManager built from the FTM320R new-data image, as GALVORIOMain.Start does.
    /// </summary>
    internal static class TestImage
    {
        internal static DataManager New()
        {
            GALVORIOMain.startupMode = GALVORIOUtility.StartupMode.GALVORIO48;
            GALVORIOMain.initFileData = GALVORIO48Resources.default_GALVORIO48B;
            DataManager dataManager = new DataManager(GALVORIOMain.startupMode);
            uint errcode;
            dataManager.createDataManager(out errcode);
            DataManagerUtil.SetDataManager(dataManager);
            return dataManager;
        }
    }
}
