/*
 * Twelve effect kinds with implicit values 0 to 11, running from Vulcan at 0 to LaserImpulse at
 * 11.
 */
using UnityEngine;

public enum F3DFXType
{

Vulcan, SoloGun, Sniper,  ShotGun, Seeker,   RailGun,  PlasmaGun, PlasmaBeam, PlasmaBeamHeavy, LightningGun, FlameRed, LaserImpulse
}
