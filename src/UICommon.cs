// The project's shared UI namespace; the UI scripts only name it in a using line.
namespace UICommon
{
}
