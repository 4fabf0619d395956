using SupportWareII.Common.Data;
using SupportWareII.Common.Interface;
using SupportWareII.Common.Interface.Machine;

namespace SupportWareII.Machine.STouch550.Machine
{
    public class MeasCond : IMachineMeasCond
    {
    }
}
