/*
 * Tags a scene object with one of fourteen tip kinds through the inspector-set tipType field; the
 * class has no behaviour of its own.
 */
using UnityEngine;

public class TipSign : MonoBehaviour {

    public TipType tipType;

    public enum TipType {

        TIP_DRIVE_VEHICLE,
        TIP_LOAD_ON_VEHICLE,
        TIP_PLACE_OBJECT,
        TIP_GATE,
        TIP_ROTOR,
        TIP_ROLLER,
        TIP_DRILL,
        TIP_WRECKING_CRANE,
        TIP_PALETTE,
        TIP_FILL_THE_HOLE,
        TIP_EMPTY_BIN,
        TIP_EXTINGUISH_FIRE,
        TIP_CONNECT_TRAILER,
        TIP_SWITCH_VEHICLES
    }
}
