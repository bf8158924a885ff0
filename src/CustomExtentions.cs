// The project's extension namespace; only named in a using line (the extensions live in Extensions.cs).
namespace CustomExtentions
{
}
