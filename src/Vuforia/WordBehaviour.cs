/*
 * Makes WordAbstractBehaviour attachable as a component without adding members.
 */
namespace Vuforia
{
    public class WordBehaviour : WordAbstractBehaviour
    {

    }
}
