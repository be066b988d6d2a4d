// Stand-in for VehicleCamera, the follow camera: it follows its target from behind as
// src/SmoothFollow.cs does, and keeps the view's Angle.
public class VehicleCamera : SmoothFollow
{
	public float Angle;
}
