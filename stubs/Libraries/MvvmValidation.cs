// Stands in for MvvmValidation: rules registered against a view-model property, run together by ValidateAll.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace MvvmValidation
{
    public class RuleResult
    {
        readonly List<string> _errors = new List<string>();

        public bool IsValid => _errors.Count == 0;
        public IEnumerable<string> Errors => _errors;

        public void AddError(string error) => _errors.Add(error);
    }

    public class ValidationError
    {
        public ValidationError(string errorText, object target)
        {
            ErrorText = errorText;
            Target = target;
        }

        public string ErrorText { get; }
        public object Target { get; }

        public override string ToString() => ErrorText;
    }

    public class ValidationResult
    {
        public ValidationResult(IEnumerable<ValidationError> errors) => ErrorList = errors.ToList();

        public IList<ValidationError> ErrorList { get; }
        public bool IsValid => ErrorList.Count == 0;
    }

    public class ValidationHelper
    {
        readonly List<(string target, Func<RuleResult> rule)> _rules = new List<(string, Func<RuleResult>)>();

        // The target is the name of the property the expression reads, e.g. "Username" for () => User.Username.
        static string TargetOf(Expression<Func<object>> property)
        {
            var body = property.Body is UnaryExpression { NodeType: ExpressionType.Convert } convert ? convert.Operand : property.Body;
            return body is MemberExpression member ? member.Member.Name : body.ToString();
        }

        public void AddRule(Expression<Func<object>> targetProperty, Func<RuleResult> validateDelegate) =>
            _rules.Add((TargetOf(targetProperty), validateDelegate));

        public void AddRequiredRule(Expression<Func<object>> property, string errorMessage)
        {
            var read = property.Compile();
            AddRule(property, () =>
            {
                var result = new RuleResult();
                var value = read();
                if (value == null || value is string text && string.IsNullOrWhiteSpace(text))
                    result.AddError(errorMessage);
                return result;
            });
        }

        public ValidationResult ValidateAll() =>
            new ValidationResult(_rules.SelectMany(r => r.rule().Errors.Select(e => new ValidationError(e, r.target))).ToList());
    }
}
