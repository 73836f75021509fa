// Stand-in for the WPF window layer: what the WPF bindings did, done by reflection for the console window
// layer. Paths to objects (`A.B[2].C`), printing an object, and turning typed text into a value.
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;

namespace ZenriVel.Tray.Stubs;

/// <summary>A typed command that cannot be carried out; its message is printed.</summary>
public sealed class ConsoleCommandException(string message) : Exception(message);

internal static partial class ConsoleObjects
{
    private const int MaxItemsShown = 100;

    [GeneratedRegex(@"^(?<name>[A-Za-z_]\w*)?(?:\[(?<index>\d+)\])*$")]
    private static partial Regex SegmentRegex();

    /// <summary>Follows a path such as <c>A.B[2].C</c> from the object.</summary>
    public static object? Resolve(object? start, string path)
    {
        var current = start;
        foreach (var segment in SplitPath(path))
        {
            var match = SegmentRegex().Match(segment);
            if (!match.Success)
                throw new ConsoleCommandException($"not a path: {path}");
            if (match.Groups["name"].Success)
                current = GetProperty(current, match.Groups["name"].Value);
            foreach (Capture index in match.Groups["index"].Captures)
                current = GetItem(current, int.Parse(index.Value, CultureInfo.InvariantCulture));
        }
        return current;
    }

    /// <summary>Splits the path into the path of its owner and its last part.</summary>
    public static (string Owner, string Last) SplitLast(string path)
    {
        var parts = SplitPath(path);
        if (parts.Count == 0)
            throw new ConsoleCommandException("a path is needed");
        return (string.Join('.', parts.Take(parts.Count - 1)), parts[^1]);
    }

    /// <summary>Sets the property named by the last part of a path to the value made for its type.</summary>
    public static void Assign(object? owner, string last, Func<Type, object?> makeValue)
    {
        var property = FindProperty(owner, last);
        if (property.GetSetMethod() is null)
            throw new ConsoleCommandException($"{property.Name} is read-only");
        Invoke(() => property.SetValue(owner, makeValue(property.PropertyType)));
    }

    /// <summary>Runs reflection work, showing the exception the view model threw rather than its wrapper.</summary>
    public static T Invoke<T>(Func<T> work)
    {
        try { return work(); }
        catch (TargetInvocationException e) when (e.InnerException is not null)
        {
            throw e.InnerException;
        }
    }

    public static void Invoke(Action work) => Invoke(() => { work(); return true; });

    /// <summary>The type argument of a <c>RelayCommand&lt;T&gt;</c>-like command, or null.</summary>
    public static Type? CommandParameterType(ICommand command) =>
        command.GetType().GetInterfaces()
            .FirstOrDefault(t => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(IRelayCommand<>))
            ?.GetGenericArguments()[0];

    /// <summary>Turns typed text into a value of the type: strings, bool, numbers, enum names, DateTime, TimeSpan, Guid, null.</summary>
    public static object? Convert(string text, Type type)
    {
        var underlying = Nullable.GetUnderlyingType(type);
        if (text == "null")
        {
            if (type.IsValueType && underlying is null)
                throw new ConsoleCommandException($"{TypeName(type)} cannot be null");
            return null;
        }
        type = underlying ?? type;
        if (text.Length >= 2 && text[0] == '"' && text[^1] == '"')
            text = text[1..^1];
        try
        {
            if (type == typeof(string) || type == typeof(object))
                return text;
            if (type.IsEnum)
                return Enum.Parse(type, text, ignoreCase: true);
            if (type == typeof(bool))
                return bool.Parse(text);
            var parse = type.GetMethod("Parse", BindingFlags.Public | BindingFlags.Static, [typeof(string), typeof(IFormatProvider)]);
            if (parse is not null)
                return Invoke(() => parse.Invoke(null, [text, CultureInfo.InvariantCulture]));
        }
        catch (Exception e) when (e is FormatException or ArgumentException or OverflowException)
        {
            throw new ConsoleCommandException($"'{text}' is no {TypeName(type)}: {e.Message}");
        }
        throw new ConsoleCommandException($"cannot type a value of {TypeName(type)}; use =path");
    }

    /// <summary>Prints the object: its type, its properties as <c>Name = value</c>, its collections and its commands.</summary>
    public static void Print(TextWriter output, object? value)
    {
        output.WriteLine(value is null ? "null" : TitleOf(value));
        if (value is null || IsScalar(value))
        {
            if (value is not null)
                output.WriteLine(FormatScalar(value));
            return;
        }
        if (value is IEnumerable items)
        {
            PrintItems(output, items, int.MaxValue, null);
            return;
        }
        var commands = new List<(string, object?)>();
        foreach (var property in PropertiesOf(value.GetType()))
        {
            object? propertyValue;
            try { propertyValue = Invoke(() => property.GetValue(value)); }
            catch (Exception e)
            {
                output.WriteLine($"{property.Name} = <error: {e.Message}>");
                continue;
            }
            if (propertyValue is ICommand || typeof(ICommand).IsAssignableFrom(property.PropertyType))
                commands.Add((property.Name, propertyValue));
            else if (propertyValue is IEnumerable collection && !IsScalar(propertyValue))
            {
                output.Write($"{property.Name}: ");
                PrintItems(output, collection, MaxItemsShown, property.Name);
            }
            else
                output.WriteLine($"{property.Name} = {Describe(propertyValue)}");
        }
        foreach (var (name, command) in commands)
            output.WriteLine($"{name} [{(command is ICommand c && CanExecute(c, null) ? "enabled" : "disabled")}]");
    }

    /// <summary>CanExecute, taking a throwing check (e.g. a null parameter for a value type) as false.</summary>
    public static bool CanExecute(ICommand command, object? parameter)
    {
        try { return command.CanExecute(parameter); }
        catch (Exception) { return false; }
    }

    /// <summary>Short text for a value: scalars as such, other objects by type and name.</summary>
    public static string Describe(object? value)
    {
        if (value is null)
            return "null";
        if (IsScalar(value))
            return FormatScalar(value);
        var toString = value.GetType().GetMethod(nameof(ToString), Type.EmptyTypes);
        if (toString is not null && toString.DeclaringType != typeof(object) && value is not IEnumerable)
        {
            try { return value.ToString() ?? string.Empty; }
            catch (Exception e) { return $"<error: {e.Message}>"; }
        }
        return TitleOf(value);
    }

    /// <summary>The type's name, with a name-like property or a window title when the object has one.</summary>
    public static string TitleOf(object value)
    {
        var title = TypeName(value.GetType());
        foreach (var name in new[] { "WindowTitle", "Name", "Title", "DisplayName", "Description" })
        {
            try
            {
                var property = PropertiesOf(value.GetType()).FirstOrDefault(p => p.Name == name && p.PropertyType == typeof(string));
                if (property?.GetValue(value) is string { Length: > 0 } text)
                    return $"{title} \"{text}\"";
            }
            catch (Exception) { }
        }
        return title;
    }

    public static string TypeName(Type type) => type.IsGenericType
        ? $"{type.Name[..type.Name.IndexOf('`')]}<{string.Join(", ", type.GetGenericArguments().Select(TypeName))}>"
        : type.Name;

    /// <summary>Public instance properties (no indexers), the type's own first, each in declaration order.</summary>
    public static IEnumerable<PropertyInfo> PropertiesOf(Type type)
    {
        var seen = new HashSet<string>();
        for (var t = type; t is not null && t != typeof(object); t = t.BaseType)
        {
            foreach (var property in t.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                         .Where(p => p.GetIndexParameters().Length == 0 && p.GetGetMethod() is not null)
                         .OrderBy(p => p.MetadataToken))
            {
                if (seen.Add(property.Name))
                    yield return property;
            }
        }
    }

    private static void PrintItems(TextWriter output, IEnumerable items, int max, string? name)
    {
        List<object?> list;
        try { list = Invoke(() => items.Cast<object?>().ToList()); }
        catch (Exception e)
        {
            output.WriteLine($"<error: {e.Message}>");
            return;
        }
        output.WriteLine($"{list.Count} items");
        for (var i = 0; i < list.Count && i < max; i++)
            output.WriteLine($"  [{i}] {Describe(list[i])}");
        if (list.Count > max)
            output.WriteLine($"  ... {list.Count - max} more (show {name})");
    }

    private static bool IsScalar(object value) =>
        value is string or Enum or DateTime or TimeSpan or Guid or DateTimeOffset || value.GetType().IsPrimitive || value is decimal;

    private static string FormatScalar(object value) => value switch
    {
        string s => "\"" + s.Replace("\r", "\\r").Replace("\n", "\\n") + "\"",
        bool b => b ? "true" : "false",
        IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
        _ => value.ToString() ?? string.Empty,
    };

    // Indexes hold digits only, so every dot separates two parts.
    private static List<string> SplitPath(string path) => path.Split('.', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).ToList();

    private static PropertyInfo FindProperty(object? owner, string name)
    {
        if (owner is null)
            throw new ConsoleCommandException($"no {name}: the object is null");
        return PropertiesOf(owner.GetType()).FirstOrDefault(p => p.Name == name)
               ?? PropertiesOf(owner.GetType()).FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase))
               ?? throw new ConsoleCommandException($"{TypeName(owner.GetType())} has no property {name}");
    }

    private static object? GetProperty(object? owner, string name) => Invoke(() => FindProperty(owner, name).GetValue(owner));

    private static object? GetItem(object? owner, int index)
    {
        if (owner is null)
            throw new ConsoleCommandException($"no item [{index}]: the object is null");
        if (owner is not IEnumerable items || owner is string)
            throw new ConsoleCommandException($"{TypeName(owner.GetType())} is no collection");
        var list = owner as IList ?? items.Cast<object?>().ToList();
        if (index >= list.Count)
            throw new ConsoleCommandException($"no item [{index}] (there are {list.Count})");
        return list[index];
    }
}
