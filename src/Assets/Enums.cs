// The inspector choices that the scripts name.
public enum Boton { menu, repetir, siguiente }                      // BotonesResultado
public enum Directions { izquierda, derecha }                        // CameraControl
public enum Cameras { normal, top, first, extra }                    // CameraChangeButton
public enum Modos { Horizontal, Vertical }                           // ScrollTrucks
public enum AlignmentScreenpoint { TopLeft, TopMiddle, TopRight, LeftMiddle, RightMiddle, BottomLeft, BottomMiddle, BottomRight }   // RotableGui
