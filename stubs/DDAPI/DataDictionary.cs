// Stand-in for torneTec.TargetLink.DDAPI, the .NET API of the data dictionary; loads a DD from the
// plain XML form described below and serves it through DDObject, the typed classes (Classes.cs),
// the iterators and PropertyValueList.
//
// File form of a DD:
// - One XML element per DD object. The element name is the object's kind: the name of the DDAPI
//   class that wraps it (Typedef, Variable, SoftwareComponent, ...), or DDObject for a plain
//   container. Other element names are rejected.
// - The document element is the root object "/" and must be a DDRoot. Its optional name attribute
//   is the root's Name (default: the file name without extension).
// - Every other element needs a name attribute: the object's name, unique among its siblings and
//   without '/'. Its path is the parent's path + "/" + name, e.g. /Pool/Typedefs/UInt8.
// - An element named Module has the ObjectKind OBJ_KIND_MODULE. An optional attribute ObjectKind
//   (an ObjectKindEnum member name; not a property) sets the kind of any object, e.g. of group
//   objects. All other objects are OBJ_KIND_OBJECT.
// - Every other attribute is a property, kept as text in file order: numbers in invariant culture
//   (1.5, -3); booleans true/false; enums by member name; vectors as numbers separated by spaces
//   ("2 3"); matrices as rows separated by ';' ("1 2;3 4"); lists of strings separated by '|'
//   ("OFF|ON").
// - A reference property holds the absolute DD path of its target ("/Pool/Typedefs/UInt8"). A
//   property holding several references (RunsInExclusiveArea, CanEnterExclusiveAreaRef,
//   PossibleErrorRef, RteFrameVariableRef of a SynchronousServerCallPoint) holds the paths
//   separated by ';'; their indices are 0..n-1 in that order.
// Objects get their handles in document order when the file is loaded; objects created later (by
// Variable.AddComponents, PropertyValueList, ...) get the next free ones. Nothing is written back.
namespace torneTec.TargetLink.DDAPI
{
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.Globalization;
  using System.IO;
  using System.Linq;
  using System.Xml;
  using System.Xml.Linq;

  #region Status codes

  public static class ResultValues
  {
    public const ushort DDK_NO_ERROR = 0;
    public const ushort VARIANT_0 = 0;
  }

  public static class Constants
  {
    public const ushort _NO_ERROR_CODE = 0;
  }

  /// <summary>Non-zero status codes of the stand-in.</summary>
  internal static class DDStatus
  {
    internal const ushort Ok = 0, NotConnected = 1, UnknownVariant = 2, NoProperty = 3, BadValue = 4,
      NotFound = 5, WrongKind = 6, BadIndex = 7, Exists = 8, FileError = 9, FormatError = 10;
  }

  #endregion

  #region Dictionary and loaded tree

  /// <summary>
  /// An open dictionary. Handle 0 means the current one (the last opened that is still open), so
  /// <c>new DataDictionary(0)</c> reaches the same tree from anywhere.
  /// </summary>
  public class DataDictionary
  {
    private static readonly SortedDictionary<int, DDNode> trees = new SortedDictionary<int, DDNode>();
    private static int currentTree, nextTree = 1;
    private int handle;

    public DataDictionary(int handle) { this.handle = handle; }

    internal static DDNode CurrentRoot => trees.TryGetValue(currentTree, out DDNode root) ? root : null;

    public static int[] GetDDTreeList() => trees.Keys.ToArray();

    /// <summary>Loads the file; the upgrade mode has nothing to do, the XML form has one version.</summary>
    public int Open(string fileName, UpgradeEnum upgrade)
    {
      DDNode root;
      try
      {
        XElement element = XDocument.Load(fileName).Root;
        if (element.Name.LocalName != nameof(DDRoot))
          throw new InvalidDataException("the document element must be DDRoot");
        root = Load(element, null, (string)element.Attribute("name") ?? Path.GetFileNameWithoutExtension(fileName));
      }
      catch (Exception e) when (e is XmlException || e is InvalidDataException)
      {
        Console.Error.WriteLine("DD " + fileName + ": " + e.Message);
        return DDStatus.FormatError;
      }
      catch (Exception e)
      {
        Console.Error.WriteLine("DD " + fileName + ": " + e.Message);
        return DDStatus.FileError;
      }
      this.handle = currentTree = nextTree++;
      trees[this.handle] = root.Register();
      return DDStatus.Ok;
    }

    private static DDNode Load(XElement element, DDNode parent, string name)
    {
      string kind = element.Name.LocalName;
      if (!DDObject.Kinds.ContainsKey(kind))
        throw new InvalidDataException("unknown kind <" + kind + ">");
      if (parent != null && (string.IsNullOrEmpty(name) || name.Contains('/')))
        throw new InvalidDataException("<" + kind + "> below " + parent.Path + " needs a name without '/'");
      if (parent != null && parent.Child(name) != null)
        throw new InvalidDataException("two objects named " + name + " below " + parent.Path);
      DDNode node = new DDNode(kind, name, parent);
      foreach (XAttribute attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration && a.Name.LocalName != "name"))
      {
        if (attribute.Name.LocalName != "ObjectKind")
          node.Properties[attribute.Name.LocalName] = attribute.Value;
        else if (!Enum.TryParse(attribute.Value, false, out node.ObjectKind) || !Enum.IsDefined(node.ObjectKind))
          throw new InvalidDataException("bad ObjectKind " + attribute.Value + " at " + node.Path);
      }
      foreach (XElement child in element.Elements())
        Load(child, node, (string)child.Attribute("name"));
      return node;
    }

    public DDRoot GetRootObject() => DDObject.Wrap<DDRoot>(trees.TryGetValue(handle == 0 ? currentTree : handle, out DDNode root) ? root : null);

    /// <summary>Drops the tree and its handles; nothing is saved.</summary>
    public void Close(string fileName, CloseSaveEnum save)
    {
      int closing = handle == 0 ? currentTree : handle;
      if (trees.Remove(closing, out DDNode root))
        root.Unregister();
      if (currentTree == closing)
        currentTree = trees.Count > 0 ? trees.Keys.Last() : 0;
      handle = 0;
    }
  }

  /// <summary>A loaded DD object: kind, name, properties (text, file order) and children.</summary>
  internal sealed class DDNode
  {
    private static readonly Dictionary<uint, DDNode> handles = new Dictionary<uint, DDNode>();
    private static uint nextHandle = 1;

    internal readonly string Kind, Name;
    internal readonly DDNode Parent;
    internal readonly List<DDNode> Children = new List<DDNode>();
    internal readonly OrderedDictionary<string, string> Properties = new OrderedDictionary<string, string>(StringComparer.Ordinal);
    internal ObjectKindEnum ObjectKind;
    internal uint Handle;

    internal DDNode(string kind, string name, DDNode parent)
    {
      Kind = kind;
      Name = name;
      Parent = parent;
      ObjectKind = kind == nameof(Module) ? ObjectKindEnum.OBJ_KIND_MODULE : ObjectKindEnum.OBJ_KIND_OBJECT;
      parent?.Children.Add(this);
    }

    internal string Path => Parent == null ? "/" : (Parent.Parent == null ? "" : Parent.Path) + "/" + Name;
    internal DDNode Root => Parent == null ? this : Parent.Root;

    internal static DDNode Find(uint handle) => handles.TryGetValue(handle, out DDNode node) ? node : null;

    internal DDNode Child(string name) => Children.Find(c => c.Name == name);

    /// <summary>Resolves the path below <paramref name="start"/>; empty segments (leading '/') are skipped.</summary>
    internal static DDNode Resolve(DDNode start, string path)
    {
      string[] segments = (path ?? string.Empty).Split('/', StringSplitOptions.RemoveEmptyEntries);
      DDNode node = segments.Length == 0 ? null : start;
      foreach (string segment in segments)
        node = node?.Child(segment);
      return node;
    }

    internal IEnumerable<DDNode> Descendants()
    {
      foreach (DDNode child in Children.ToList())
      {
        yield return child;
        foreach (DDNode descendant in child.Descendants())
          yield return descendant;
      }
    }

    internal DDNode Register()
    {
      Handle = nextHandle++;
      handles[Handle] = this;
      Children.ForEach(c => c.Register());
      return this;
    }

    internal void Unregister()
    {
      handles.Remove(Handle);
      Children.ForEach(c => c.Unregister());
    }

    /// <summary>Creates and registers a child object of the given kind.</summary>
    internal static DDNode Add(DDNode parent, string kind, string name, out ushort status)
    {
      status = parent == null ? DDStatus.NotConnected
        : string.IsNullOrEmpty(name) || name.Contains('/') ? DDStatus.BadValue
        : parent.Child(name) != null ? DDStatus.Exists : DDStatus.Ok;
      return status == DDStatus.Ok ? new DDNode(kind, name, parent).Register() : null;
    }
  }

  #endregion

  #region DDObject

  /// <summary>
  /// Wraps a loaded object. The typed classes in Classes.cs follow one rule:
  /// - GetX(out/ref value) reads property X and returns 0 (ResultValues.DDK_NO_ERROR), or a non-zero
  ///   status when the object has no X, X does not parse or the object is not connected; a ref
  ///   argument keeps its value then.
  /// - GetXRefTarget / GetXTarget resolve the reference held in property "XRef" / "X" and return the
  ///   typed target, the status in the out/ref argument (non-zero and null when the property is
  ///   missing, the path does not resolve or the target is of another kind). The forms with an index
  ///   take the index-th path of a multi-reference property.
  /// - Container getters (GetRunnables, GetPool, ...) return the child of that name ("Runnables",
  ///   "Pool"), non-zero status and null when there is none.
  /// - Com-spec getters return the handles of the port's direct children of that com-spec kind.
  /// </summary>
  public class DDObject
  {
    private static Dictionary<string, Type> kinds;
    internal DDNode Node;

    public DDObject() { }

    /// <summary>Element name → wrapper class: DDObject and every class derived from it here.</summary>
    internal static Dictionary<string, Type> Kinds => kinds ??= typeof(DDObject).Assembly.GetTypes()
      .Where(t => t.Namespace == typeof(DDObject).Namespace && typeof(DDObject).IsAssignableFrom(t))
      .ToDictionary(t => t.Name);

    internal static bool Fits(Type type, DDNode node) => type == typeof(DDObject) || type.Name == node.Kind;

    /// <summary>Wraps a node as T; for T = DDObject as the class of the node's kind.</summary>
    internal static T Wrap<T>(DDNode node) where T : DDObject
    {
      if (node == null || !Fits(typeof(T), node))
        return null;
      T wrapper = (T)Activator.CreateInstance(typeof(T) == typeof(DDObject) ? Kinds[node.Kind] : typeof(T), true);
      wrapper.Node = node;
      return wrapper;
    }

    #region Identity and tree

    public uint Handle => Node?.Handle ?? 0;
    public string Name => Node?.Name ?? string.Empty;
    public string NormalizedPath => Node?.Path ?? string.Empty;
    public string Path => NormalizedPath;
    public int NumOfChildren => Node?.Children.Count ?? 0;
    public ObjectKindEnum ObjectKind => Node?.ObjectKind ?? ObjectKindEnum.OBJ_KIND_OBJECT;
    public DDObject Parent => Wrap<DDObject>(Node?.Parent);

    /// <summary>The root is its own parent.</summary>
    public uint ParentHandle => Node == null ? 0 : (Node.Parent ?? Node).Handle;

    /// <summary>Connects to the object at an absolute path of the current dictionary ("/" is the root).</summary>
    public ushort ConnectToDDObject(string path) =>
      Connect(path != null && path.Trim('/').Length == 0 ? DataDictionary.CurrentRoot : DDNode.Resolve(DataDictionary.CurrentRoot, path));

    public ushort ConnectToDDObject(uint handle) => Connect(DDNode.Find(handle));

    private ushort Connect(DDNode node)
    {
      if (node == null)
        return DDStatus.NotFound;
      if (!Fits(GetType(), node))
        return DDStatus.WrongKind;
      Node = node;
      return DDStatus.Ok;
    }

    /// <summary>Resolves the path below this object (both forms; a leading '/' is ignored).</summary>
    public DDObject GetChildByPath(string path, bool relative) => Node == null ? null : Wrap<DDObject>(DDNode.Resolve(Node, path));

    #endregion

    #region Properties

    public bool HasProperty(string propertyName) => Node?.Properties.ContainsKey(propertyName) ?? false;

    public List<string> GetListOfPropertyNames() => Node?.Properties.Keys.ToList() ?? new List<string>();

    public ushort GetPropertyName(out string propertyName, int index)
    {
      propertyName = null;
      if (Node == null)
        return DDStatus.NotConnected;
      if (index < 0 || index >= Node.Properties.Count)
        return DDStatus.BadIndex;
      propertyName = Node.Properties.GetAt(index).Key;
      return DDStatus.Ok;
    }

    /// <summary>The indices 0..n-1 of the n references held in the property (none when it is absent).</summary>
    public int[] GetIndicesOfAutoRenameProperty(string propertyName) =>
      Enumerable.Range(0, Text(propertyName, 0, out string text) == DDStatus.Ok ? Paths(text).Length : 0).ToArray();

    public ushort ReadStringFromDDK(string propertyName, ref string value, ushort variant) => Value(propertyName, ref value, variant);

    public ushort ReadUInt32VectorFromDDK(string propertyName, out uint[] values, ushort variant) => ValueOut(propertyName, out values, variant);

    public ushort ReadRefPathFromDDK(string propertyName, out string refPath, ushort variant) => ValueOut(propertyName, out refPath, variant);

    public ushort ReadDDHandleFromDDK(string propertyName, out uint handle, ushort variant)
    {
      handle = Target<DDObject>(propertyName, out ushort status, 0, variant)?.Handle ?? 0;
      return status;
    }

    /// <summary>Stores a reference; the path must resolve in this object's dictionary.</summary>
    public ushort WriteRefPath2DDK(string propertyName, string refPath, ushort variant) =>
      variant != ResultValues.VARIANT_0 ? DDStatus.UnknownVariant : WriteReference(propertyName, refPath, typeof(DDObject));

    #endregion

    #region Helpers of the typed classes

    internal ushort Text(string property, ushort variant, out string text)
    {
      text = null;
      if (Node == null)
        return DDStatus.NotConnected;
      if (variant != ResultValues.VARIANT_0)
        return DDStatus.UnknownVariant;
      return Node.Properties.TryGetValue(property, out text) ? DDStatus.Ok : DDStatus.NoProperty;
    }

    /// <summary>Reads and parses property <paramref name="property"/>; <paramref name="value"/> is set only on success.</summary>
    internal ushort Value<T>(string property, ref T value, ushort variant = 0)
    {
      ushort status = Text(property, variant, out string text);
      if (status != DDStatus.Ok)
        return status;
      if (!TryParse(text, typeof(T), out object parsed))
        return DDStatus.BadValue;
      value = (T)parsed;
      return DDStatus.Ok;
    }

    internal ushort ValueOut<T>(string property, out T value, ushort variant = 0)
    {
      value = default;
      return Value(property, ref value, variant);
    }

    /// <summary>Resolves the index-th reference held in the property as a T.</summary>
    internal T Target<T>(string property, out ushort status, int index = 0, ushort variant = 0) where T : DDObject
    {
      status = Text(property, variant, out string text);
      if (status != DDStatus.Ok)
        return null;
      string[] paths = Paths(text);
      DDNode node = index >= 0 && index < paths.Length ? DDNode.Resolve(Node.Root, paths[index]) : null;
      status = index < 0 || index >= paths.Length ? DDStatus.BadIndex
        : node == null ? DDStatus.NotFound
        : !Fits(typeof(T), node) ? DDStatus.WrongKind : DDStatus.Ok;
      return status == DDStatus.Ok ? Wrap<T>(node) : null;
    }

    /// <summary>The child named <paramref name="name"/> as a T.</summary>
    internal T Child<T>(string name, out ushort status) where T : DDObject
    {
      DDNode node = Node?.Child(name);
      status = Node == null ? DDStatus.NotConnected
        : node == null ? DDStatus.NotFound
        : !Fits(typeof(T), node) ? DDStatus.WrongKind : DDStatus.Ok;
      return status == DDStatus.Ok ? Wrap<T>(node) : null;
    }

    /// <summary>Handles of the direct children of kind T, in document order.</summary>
    internal List<uint> ComSpecs<T>(out ushort status) where T : DDObject
    {
      status = Node == null ? DDStatus.NotConnected : DDStatus.Ok;
      return Node?.Children.Where(c => Fits(typeof(T), c)).Select(c => c.Handle).ToList() ?? new List<uint>();
    }

    internal ushort Write(string property, string text)
    {
      if (Node == null)
        return DDStatus.NotConnected;
      if (text == null)
        return DDStatus.BadValue;
      Node.Properties[property] = text;
      return DDStatus.Ok;
    }

    internal ushort WriteReference(string property, string path, Type kind)
    {
      DDNode target = Node == null ? null : DDNode.Resolve(Node.Root, path);
      return Node == null ? DDStatus.NotConnected
        : target == null ? DDStatus.NotFound
        : !Fits(kind, target) ? DDStatus.WrongKind : Write(property, path);
    }

    private static string[] Paths(string text) =>
      text.Split(';', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);

    private static bool TryParse(string text, Type type, out object value)
    {
      value = null;
      if (type == typeof(string))
        value = text;
      else if (type == typeof(List<string>))
        value = text.Length == 0 ? new List<string>() : text.Split('|').ToList();
      else if (type == typeof(double[,]))
      {
        double[][] rows = text.Trim().Length == 0 ? new double[0][]
          : text.Split(';').Select(r => TryParse(r, typeof(double[]), out object row) ? (double[])row : null).ToArray();
        if (rows.Any(r => r == null || r.Length != rows[0].Length))
          return false;
        double[,] matrix = new double[rows.Length, rows.Length == 0 ? 0 : rows[0].Length];
        for (int i = 0; i < rows.Length; i++)
          for (int j = 0; j < rows[i].Length; j++)
            matrix[i, j] = rows[i][j];
        value = matrix;
      }
      else if (type.IsArray)
      {
        string[] parts = text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        Array array = Array.CreateInstance(type.GetElementType(), parts.Length);
        for (int i = 0; i < parts.Length; i++)
        {
          if (!TryParse(parts[i], type.GetElementType(), out object element))
            return false;
          array.SetValue(element, i);
        }
        value = array;
      }
      else if (type == typeof(bool) && bool.TryParse(text, out bool flag))
        value = flag;
      else if (type == typeof(double) && double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double number))
        value = number;
      else if (type == typeof(int) && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out int integer))
        value = integer;
      else if (type == typeof(uint) && uint.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out uint unsigned))
        value = unsigned;
      else if (type.IsEnum && Enum.TryParse(type, text.Trim(), false, out object member))
        value = member;
      return value != null;
    }

    #endregion
  }

  #endregion

  #region Iterators and property lists

  /// <summary>The direct children of kind T (all children for T = DDObject), in document order.</summary>
  public class ChildObjectIterator<T> : IEnumerable<T> where T : DDObject
  {
    private readonly DDObject parent;

    public ChildObjectIterator(DDObject parent) { this.parent = parent; }

    public IEnumerator<T> GetEnumerator() =>
      (parent?.Node?.Children.ToList() ?? new List<DDNode>()).Select(DDObject.Wrap<T>).Where(c => c != null).GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
  }

  /// <summary>All descendants of kind T below the start object, depth-first in document order.</summary>
  public class DDTreeTraversator<T> : IEnumerable<T> where T : DDObject
  {
    private readonly DDObject root;

    public DDTreeTraversator(DDObject root) { this.root = root; }

    public IEnumerator<T> GetEnumerator() =>
      (root?.Node?.Descendants() ?? Enumerable.Empty<DDNode>()).Select(DDObject.Wrap<T>).Where(d => d != null).GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
  }

  /// <summary>The properties of one DD object, read and written by name.</summary>
  public class PropertyValueList
  {
    private readonly DDNode node;

    /// <summary>Opens the child <paramref name="name"/> of the parent, creating a plain child when it is missing and <paramref name="create"/> is set.</summary>
    public PropertyValueList(string name, uint parentHandle, ref ushort errorCode, bool create)
    {
      DDNode parent = DDNode.Find(parentHandle);
      node = parent?.Child(name);
      errorCode = node != null ? DDStatus.Ok : parent == null || !create ? DDStatus.NotFound : DDStatus.Ok;
      if (node == null && errorCode == DDStatus.Ok)
        node = DDNode.Add(parent, nameof(DDObject), name, out errorCode);
    }

    public PropertyValueList(uint handle) { node = DDNode.Find(handle); }

    /// <summary>Sets the property, appending it when new; does nothing on an unconnected list.</summary>
    public void AddProperty(string name, string value)
    {
      if (node != null && !string.IsNullOrEmpty(name))
        node.Properties[name] = value ?? string.Empty;
    }

    public ushort GetProperty(string name, ref string value)
    {
      if (node == null)
        return DDStatus.NotConnected;
      if (!node.Properties.TryGetValue(name, out string text))
        return DDStatus.NoProperty;
      value = text;
      return DDStatus.Ok;
    }
  }

  #endregion
}
