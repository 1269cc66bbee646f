/*
 * Its only constructor is empty, so creating one has no effect.
 */
using UnityEngine;

public class SaveStudioTelecastsList
{
    public SaveStudioTelecastsList()
    {
    }
}
