using System;
using Talrelor.ACQUITY.Remote;

namespace Talrelor.ACQUITY 
{
    /// <summary>
    /// Holds one flow cell's part number, type, display name, path length and volume in public,
    /// writable fields.
    /// </summary>
    public class FlowCellPart 
    {
        public String partNumberFCP;
        public ServerLibEnum.TUVFlowCellType typeFCP;
        public String typeNameFCP;
        public float pathLengthFCP;
        public float volumeFCP;

        /// <summary>
        /// Stores each argument as given, without checks, so null names or negative lengths are
        /// kept unchanged.
        /// </summary>
        public FlowCellPart(String pn, ServerLibEnum.TUVFlowCellType t, String tname, float path, float vol) 
        { 
            partNumberFCP = pn; typeFCP = t; typeNameFCP = tname; pathLengthFCP = path; volumeFCP = vol;  
        }
    }
}
