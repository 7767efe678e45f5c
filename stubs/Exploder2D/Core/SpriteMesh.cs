// Replaces the Exploder2D plugin's SpriteMesh: the type that CutterMesh names; nothing of it is
// called.
namespace Exploder2D.Core {
    public class SpriteMesh {
    }
}
