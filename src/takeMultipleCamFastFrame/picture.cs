/*
 * An empty form type; the tests find frame windows by it.
 */
namespace takesnapshot
{
    public class picture : System.Windows.Forms.Form
    {
    }
}
