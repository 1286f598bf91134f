/*
 * Wraps an Animator parameter looked up by name so it can be passed wherever an int hash is
 * expected, with extension methods that scan an Animator's parameters by name and type.
 */
using UnityEngine;

namespace Invector
{
	public class vAnimatorParameter
	{
		readonly AnimatorControllerParameter _parameter;
		public readonly bool isValid;
		public static implicit operator int(vAnimatorParameter a)
		{
			// Invalid wrappers convert to -1 instead of a hash, so callers can test for that
			// value.
			return a.isValid ? a._parameter.nameHash : -1;
		}
		public vAnimatorParameter(Animator animator, string parameter)
		{
			// A null animator or a name absent from the controller leaves isValid false and
			// _parameter null.
			if (animator && animator.ContainsParam(parameter))
			{
				this._parameter = animator.GetValidParameter(parameter);
				isValid = true;
			}
			else
			{
				isValid = false;
			}
		}
	}

	public static class vAnimatorParameterHelper
	{
		public static AnimatorControllerParameter GetValidParameter(this UnityEngine.Animator _Anim, string _ParamName)
		{
			// Linear scan that returns the first parameter with that name, or null when none
			// matches.
			foreach (AnimatorControllerParameter param in _Anim.parameters)
				if (param.name == _ParamName)
					return param;
			return null;
		}

		public static bool ContainsParam(this UnityEngine.Animator _Anim, string _ParamName)
		{
			foreach (AnimatorControllerParameter param in _Anim.parameters)
				if (param.name == _ParamName)
					return true;
			return false;
		}

		public static bool HasParameterOfType(this Animator self, string name, AnimatorControllerParameterType type)
		{
			// Unlike the two methods above, this one accepts a null Animator and returns false for
			// it.
			if (null == self)
			{
				return false;
			}

			foreach (AnimatorControllerParameter currParam in self.parameters)
			{
				if (currParam.type == type && currParam.name == name)
					return true;
			}

			return false;
		}
	}
}
