/*
 * Holds one flow cell part's part number, type, type name, path length and volume; the constructor
 * sets all five public fields, which stay writable afterwards.
 */
using static Talrelor.ACQUITY.Remote.ServerLibEnum;

namespace Talrelor.ACQUITY
{
    public class FlowCellPart
    {
        public string partNumberFCP;
        public TUVFlowCellType typeFCP;
        public string typeNameFCP;
        public float pathLengthFCP;
        public float volumeFCP;

        public FlowCellPart(string pn, TUVFlowCellType t, string tname, float path, float vol)
        {
            this.partNumberFCP = pn;
            this.typeFCP = t;
            this.typeNameFCP = tname;
            this.pathLengthFCP = path;
            this.volumeFCP = vol;
        }

        /// <summary>
        /// The text form is only the part number, leaving out type name and dimensions.
        /// </summary>
        public override string ToString()
        {
            return partNumberFCP;
        }
    }
}
