/*
 * Numbers the SXS26new's calls, inputs, balanced inputs and outputs from 1, so each value is its
 * one-based position.
 */
namespace Miviro.UniConfig.Configs.SXS26new
{
    public enum ContactsEnum { Call1 = 1, Call2, Call3, Call4, Call5, Call6, Call7, Call8 }

    public enum InputsEnum { Input1 = 1, Input2, Input3, Input4, Input5, InputSab }

    public enum InputsBalancedEnum { BalancedInput1 = 1, BalancedInput2, BalancedInput3, BalancedInput4 }

    public enum OutputsEnum { Output1 = 1, Output2 }
}
