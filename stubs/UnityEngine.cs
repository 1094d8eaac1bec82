// Stand-in for the game engine (UnityEngine, UnityEngine.Rendering), which these machines lack: the
// scene objects, components and meshes that the module calls, as plain data. Nothing renders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
  public class Object
  {
    public string name { get; set; }

    /// <summary>
    /// Copies the object, its components and children under the parent; meshes stay shared.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Transform parent) => original.Copy(parent);
  }

  public class GameObject : Object
  {
    private readonly List<Component> _components = new();

    public GameObject(string name)
    {
      this.name = name;
      transform = AddComponent<Transform>();
    }

    public Transform transform { get; }
    public bool activeSelf { get; private set; } = true;

    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component, new() => Attach(new T());

    public T GetComponent<T>() => _components.OfType<T>().FirstOrDefault();

    internal GameObject Copy(Transform parent)
    {
      var copy = new GameObject(name) { activeSelf = activeSelf };
      foreach (var component in _components.Where(component => component is not Transform))
      {
        copy.Attach(component.Copy());
      }
      foreach (var child in transform.Children)
      {
        child.gameObject.Copy(copy.transform);
      }
      copy.transform.SetParent(parent);
      return copy;
    }

    private T Attach<T>(T component) where T : Component
    {
      component.gameObject = this;
      _components.Add(component);
      return component;
    }
  }

  public class Component : Object
  {
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    internal Component Copy() => (Component)MemberwiseClone();
  }

  public class Transform : Component
  {
    internal readonly List<Transform> Children = new();

    /// <summary>
    /// Unity's SetParent also takes the object out of its old parent's children, and a null parent
    /// unparents it. This stub only adds the object to the new parent's children, and it throws on
    /// null.
    /// </summary>
    public void SetParent(Transform parent) => parent.Children.Add(this);

    public Transform GetChild(int index) => Children[index];
  }

  public class MeshFilter : Component
  {
    public Mesh sharedMesh { get; set; }
  }

  public class MeshRenderer : Component
  {
    public Material[] sharedMaterials { get; set; }
  }

  public class Material : Object
  {
  }

  public class Mesh : Object
  {
    private int[][] _triangles = new int[0][];

    public Rendering.IndexFormat indexFormat { get; set; }
    /// <summary>
    /// Unity returns and stores copies of the vertex array. This stub keeps and returns the same
    /// array.
    /// </summary>
    public Vector3[] vertices { get; set; }

    public int subMeshCount
    {
      get => _triangles.Length;
      set => Array.Resize(ref _triangles, value);
    }

    /// <summary>
    /// Unity returns a new array. This stub returns the stored one, and it returns null for a
    /// submesh never set.
    /// </summary>
    public int[] GetTriangles(int submesh) => _triangles[submesh];

    public void SetTriangles(int[] triangles, int submesh) => _triangles[submesh] = triangles;
  }

  public struct Vector3
  {
    public float x, y, z;

    public Vector3(float x, float y, float z)
    {
      this.x = x;
      this.y = y;
      this.z = z;
    }

    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
  }

  [AttributeUsage(AttributeTargets.Field)]
  public class SerializeField : Attribute
  {
  }
}

namespace UnityEngine.Rendering
{
  public enum IndexFormat
  {
    UInt16,
    UInt32,
  }
}
